/*
 * Round-trips objects through SOAP XML. ToSoapXmlDocument serializes with SoapFormatter and loads
 * the output behind an XML declaration. CreateInstanceFromSoapXml writes a node's OuterXml to a
 * stream and deserializes it, and its XmlDocument overload relies on that layout by taking the
 * child after the declaration.
 */
using System;

namespace Velvotec.Libraries.Runtimes.Serialization
{
	public static class XmlSerializeUtility
	{
		public static System.Xml.XmlDocument ToSoapXmlDocument(object sourceObject)
		{
			System.Runtime.Serialization.Formatters.Soap.SoapFormatter aFormatter = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
			System.IO.MemoryStream aMemoryStream = new System.IO.MemoryStream();

			//XmlSerializeObject に渡すオブジェクトが System.Drawing.Font の場合、このままだと上位の System.Drawing.Font に対する cast エラーとなる。
			if (sourceObject is System.Drawing.Font)
			{
				System.Drawing.Font drawingFont = sourceObject as System.Drawing.Font;

				aFormatter.Serialize(
					aMemoryStream
					, drawingFont
					);
			}
			else
			{
				aFormatter.Serialize(
					aMemoryStream
					, sourceObject
					);
			}

			aMemoryStream.Position = 0; //シリアライズ後、ストリームのポインタ位置がストリームの最後のため、先頭に戻すために必要

			using (System.IO.StreamReader aReader = new System.IO.StreamReader(aMemoryStream))
			{
				System.Xml.XmlDocument aNewSoapDocument = new System.Xml.XmlDocument();
				// The prepended declaration becomes ChildNodes[0], which is why the XmlDocument
				// overload of CreateInstanceFromSoapXml reads ChildNodes[1].
				aNewSoapDocument.LoadXml(
					@"<?xml version=""1.0"" encoding=""utf-8"" ?>"
					+ aReader.ReadToEnd()
					);

				return aNewSoapDocument;
			}
		}

		public static object CreateInstanceFromSoapXml(System.Xml.XmlNode aSourceSoapXmlNode)
		{
			if (aSourceSoapXmlNode.IsNull())
			{
				throw new ArgumentNullException("aSourceSoapXmlNode");
			}

			using (System.IO.MemoryStream aMemoryStream = new System.IO.MemoryStream())
			{
				//OutXml を文字列形式で IO に変換して、復元する
				using (System.IO.StreamWriter aWriter = new System.IO.StreamWriter(aMemoryStream))
				{
					aWriter.Write(aSourceSoapXmlNode.OuterXml);
					// Flush pushes the buffered text into the stream before it is rewound and
					// read; without it the formatter could see an empty or partial stream.
					aWriter.Flush();
					aMemoryStream.Position = 0;

					return new System.Runtime.Serialization.Formatters.Soap.SoapFormatter().Deserialize(aMemoryStream);
				}
			}
		}

		public static object CreateInstanceFromSoapXml(System.Xml.XmlDocument aSourceSoapXmlDocument)
		{
			///	<summary>
			///	指定された SOAP xml ファイルから、オブジェクトシリアライズされたオブジェクトを取得します。
			///	</summary>
			/// <param name="aSourceSoapXmlDocument">シリアル化の元になった SOAP xml ドキュメントオブジェクトを指定します。これは外部のファイルを渡すことはできません。</param>

			if (aSourceSoapXmlDocument.IsNull())
			{
				throw new ArgumentNullException("aSourceSoapXmlDocument");
			}

			// Expects the declaration at index 0 and the SOAP envelope at index 1, as
			// ToSoapXmlDocument produces them; a document without a declaration would pass a
			// different node.
			return CreateInstanceFromSoapXml(aSourceSoapXmlDocument.ChildNodes[1]);
		}
	}
}
