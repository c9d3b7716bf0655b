/*
 * Helpers around System.Xml. The document and node forms of GetPlainText save to a temporary file
 * and read it back through the library's File class before deleting it. GetNode loads a file and
 * picks one node by XPath, MakeXmlFile writes a file holding only an empty root element, and
 * RemoveChildNodes empties a node.
 */
using System;
using System.Text;
using System.Xml;

using Velvotec.Libraries.Text;
using Velvotec.Libraries.IO;
using EncodingProvider = Velvotec.Libraries.Text.EncodingProvider;

namespace Velvotec.Libraries.Xml
{
	public static class XmlUtility
	{
		/// <summary>
		/// Xml ドキュメントのテキストを文字列で返します。文字エンコーディングは System.Text.Encoding.UTF8 ではなく、Encoding.Default で返します。
		/// </summary>
		/// <param name="aSourceDocument"></param>
		/// <returns></returns>
		public static string GetPlainText(XmlDocument aSourceDocument)
		{
			return XmlUtility.GetPlainText(aSourceDocument, EncodingProvider.DefaultEncoding);
		}

		/// <summary>
		/// Xml ドキュメントのテキストを文字列で返します。文字エンコーディングは、引数の System.Text.Encoding で返します。
		/// </summary>
		/// <param name="aSourceDocument"></param>
		/// <param name="anEncoding"></param>
		/// <returns></returns>
		public static string GetPlainText(XmlDocument aSourceDocument, System.Text.Encoding anEncoding)
		{
			if (aSourceDocument.IsNull())
			{
				throw new ArgumentNullException("aSourceDocument");
			}
			else if (anEncoding.IsNull())
			{
				throw new ArgumentNullException("anEncoding");
			}

			// The document goes through a temporary file so that anEncoding decides how the saved
			// bytes are read back as text.
			string aTemporaryFilePath = File.CreateTemporaryFile();
			aSourceDocument.Save(aTemporaryFilePath);

			File aFile = new File(aTemporaryFilePath);
			aFile.TextEncoding = anEncoding;

			string aText = aFile.Text;
			System.IO.File.Delete(aTemporaryFilePath);

			return aText;
		}

		/// <summary>
		/// XmlNode.OuterXml を含めた OuterXml をシリアライズして返します。
		/// </summary>
		/// <param name="aSourceNode"></param>
		/// <returns></returns>
		public static string GetPlainText(XmlNode aSourceNode)
		{
			if (aSourceNode.IsNull())
			{
				throw new ArgumentNullException("aSourceNode");
			}

			string aTemporaryFilePath = File.CreateTemporaryFile();
			XmlDocument aDocument = new XmlDocument();

			// The declaration lets the node's OuterXml load as a document of its own, so the node
			// must form a single well-formed root. The declaration is later passed to ReplaceText
			// with an empty replacement, and the remaining text is trimmed.
			string anXmlDeclare = @"<?xml version=""1.0"" encoding=""utf-8""?>";

			aDocument.LoadXml(anXmlDeclare + aSourceNode.OuterXml);
			aDocument.Save(aTemporaryFilePath);

			File aFile = new File(aTemporaryFilePath);
			aFile.TextEncoding = EncodingProvider.Utf8;
			aFile.ReplaceText(anXmlDeclare, "");
			aFile.Text = aFile.Text.Trim();

			string aText = aFile.Text;
			System.IO.File.Delete(aTemporaryFilePath);

			return aText;
		}

		/// <summary>
		/// XmlAttribute の OuterXml を返します。
		/// </summary>
		/// <param name="anAttribute"></param>
		/// <returns></returns>
		public static string GetPlainText(XmlAttribute anAttribute)
		{
			if (anAttribute.IsNull())
			{
				throw new ArgumentNullException("anAttribute");
			}

			return anAttribute.OuterXml;
		}

		public static XmlNode GetNode(string aFilePath, string aXPath)
		{
			if (aFilePath.IsNullOrEmpty())
			{
				throw new ArgumentException("aFilePath は null 参照または空です。", "aFilePath");
			}
			else if (aXPath.IsNull())
			{
				throw new ArgumentNullException("aXPath");
			}

			XmlDocument aXmlDocument = new XmlDocument();
			aXmlDocument.Load(aFilePath);

			// The whole file is parsed on each call. SelectSingleNode returns the first match, or
			// null when nothing matches.
			return aXmlDocument.SelectSingleNode(aXPath);
		}

		public static void MakeXmlFile(string aFilePath, string aRootName, Encoding anEncoding)
		{
			if (aFilePath.IsNullOrEmpty())
			{
				throw new ArgumentException("aFilePath は null 参照または空です。", "aFilePath");
			}
			else if (aRootName.IsNullOrEmpty())
			{
				throw new ArgumentException("aRootName は null 参照または空です。", "aRootName");
			}
			else if (anEncoding.IsNull())
			{
				throw new ArgumentNullException("anEncoding");
			}

			// XmlTextWriter creates or overwrites aFilePath, and the result is a declaration plus
			// an empty root element.
			XmlTextWriter anXmlDocument = new XmlTextWriter(aFilePath, anEncoding);
			anXmlDocument.WriteStartDocument();
			anXmlDocument.WriteStartElement(aRootName);
			anXmlDocument.WriteEndElement();
			anXmlDocument.WriteEndDocument();
			anXmlDocument.Flush();
			anXmlDocument.Close();
		}

		public static void RemoveChildNodes(XmlNode aTargetNode)
		{
			if (aTargetNode.IsNull())
			{
				throw new ArgumentNullException("aTargetNode");
			}

			// Always removing ChildNodes[0] avoids skipping nodes, since ChildNodes is live and
			// shifts after each removal. Attributes are not child nodes and are kept.
			while (aTargetNode.HasChildNodes)
			{
				XmlNode aFirstChildNode = aTargetNode.ChildNodes[0];
				aTargetNode.RemoveChild(aFirstChildNode);
			}
		}
	}
}
