/*
 * Produces a text form of an XmlNode through XmlUtility.GetPlainText, and returns "<null>" for
 * null.
 */
using System;
using System.Xml;

using Velvotec.Libraries.Xml;

namespace Velvotec.Libraries.Text {
	/// <summary>
	/// XmlNode �̕�����𐶐����܂��B
	/// </summary>
	public class XmlNodeStringCreator {

		/// <summary>
		/// XmlNode �̕�������쐬����B
		/// </summary>
		/// <param name="aTargetObject">�������������?[�h</param>
		public string Create(XmlNode aTargetObject) {
			if (aTargetObject == null) {
				return "<null>";
			}

			string type = aTargetObject.GetType().FullName;

			// Dispatch uses the exact runtime type name, so derived node types such as XmlText or
			// XmlComment fall to the default branch and throw InvalidOperationException.
			switch (type) {
				case  "System.Xml.XmlDocument" : {
					return XmlUtility.GetPlainText(aTargetObject as XmlDocument);
				}
				case "System.Xml.XmlNode" :
				case "System.Xml.XmlElement" : {
					return XmlUtility.GetPlainText(aTargetObject);
				}
				case "System.Xml.XmlAttribute" : {
					return XmlUtility.GetPlainText(aTargetObject as XmlAttribute);
				}
				default: {
					throw new InvalidOperationException("想定外のコードに到達しました。。");
				}
			}
		}
	}
}
