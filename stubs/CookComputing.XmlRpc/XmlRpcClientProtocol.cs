// Stand-in for XML-RPC.NET (CookComputing.XmlRpc), which no registry here serves: a small client
// written for this program, holding only the members that src/ uses. A call POSTs a methodCall
// over HTTP (HttpWebRequest) and reads the methodResponse back into the declared return type.
// Sent: string, int, bool, double, DateTime, arrays, structs (any IDictionary, e.g. XmlRpcStruct).
// Read: struct (as XmlRpcStruct), array, string, int/i4, boolean, double; a value with no type
// tag is a string. A fault throws XmlRpcFaultException; an HTTP failure is HttpWebRequest's own
// WebException, let through unchanged.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace CookComputing.XmlRpc
{
	/// <summary>
	/// Base class of every proxy made by XmlRpcProxyGen.Create; callers set Url through a cast.
	/// </summary>
	public class XmlRpcClientProtocol
	{
		private string url;

		public XmlRpcClientProtocol()
		{
		}

		public string Url
		{
			get { return url; }
			set { url = value; }
		}

		/// <summary>
		/// Called by the generated proxy methods: sends remoteName with args and returns the answer
		/// converted to returnType.
		/// </summary>
		protected object Invoke(string remoteName, object[] args, Type returnType)
		{
			byte[] body = MethodCallBytes(remoteName, args);

			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = "POST";
			request.ContentType = "text/xml";
			request.ContentLength = body.Length;
			using (Stream requestStream = request.GetRequestStream())
			{
				requestStream.Write(body, 0, body.Length);
			}

			XmlDocument answer = new XmlDocument();
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (Stream responseStream = response.GetResponseStream())
			{
				answer.Load(responseStream);
			}

			XmlElement root = answer.DocumentElement;
			if (root == null || root.Name != "methodResponse")
			{
				throw new Exception("The server's answer is not an XML-RPC methodResponse.");
			}

			XmlNode faultValue = root.SelectSingleNode("fault/value");
			if (faultValue != null)
			{
				IDictionary fault = ParseValue(faultValue) as IDictionary;
				int faultCode = 0;
				string faultString = "";
				if (fault != null)
				{
					if (fault["faultCode"] != null)
					{
						faultCode = Convert.ToInt32(fault["faultCode"], CultureInfo.InvariantCulture);
					}
					if (fault["faultString"] != null)
					{
						faultString = fault["faultString"].ToString();
					}
				}
				throw new XmlRpcFaultException(faultCode, faultString);
			}

			XmlNode resultValue = root.SelectSingleNode("params/param/value");
			if (returnType == typeof(void))
			{
				return null;
			}
			if (resultValue == null)
			{
				throw new Exception("The server's answer holds no value.");
			}
			return ConvertTo(ParseValue(resultValue), returnType);
		}

		private static byte[] MethodCallBytes(string remoteName, object[] args)
		{
			MemoryStream stream = new MemoryStream();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				writer.WriteStartDocument();
				writer.WriteStartElement("methodCall");
				writer.WriteElementString("methodName", remoteName);
				writer.WriteStartElement("params");
				foreach (object arg in args)
				{
					writer.WriteStartElement("param");
					WriteValue(writer, arg);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
			return stream.ToArray();
		}

		private static void WriteValue(XmlWriter writer, object value)
		{
			writer.WriteStartElement("value");
			if (value == null)
			{
				// XML-RPC has no null value.
				throw new ArgumentException("XML-RPC cannot send a null value.");
			}
			else if (value is string)
			{
				writer.WriteElementString("string", (string)value);
			}
			else if (value is bool)
			{
				writer.WriteElementString("boolean", ((bool)value) ? "1" : "0");
			}
			else if (value is int || value is short || value is byte)
			{
				writer.WriteElementString("int", Convert.ToInt32(value).ToString(CultureInfo.InvariantCulture));
			}
			else if (value is double || value is float)
			{
				writer.WriteElementString("double", Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value is DateTime)
			{
				writer.WriteElementString("dateTime.iso8601", ((DateTime)value).ToString("yyyyMMdd'T'HH':'mm':'ss", CultureInfo.InvariantCulture));
			}
			else if (value is IDictionary)
			{
				writer.WriteStartElement("struct");
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					writer.WriteStartElement("member");
					writer.WriteElementString("name", entry.Key.ToString());
					WriteValue(writer, entry.Value);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			else if (value is Array)
			{
				writer.WriteStartElement("array");
				writer.WriteStartElement("data");
				foreach (object item in (Array)value)
				{
					WriteValue(writer, item);
				}
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			else
			{
				throw new ArgumentException("XML-RPC cannot send a value of type " + value.GetType().FullName + ".");
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads one value element: a struct becomes an XmlRpcStruct, an array an object[].
		/// </summary>
		private static object ParseValue(XmlNode valueNode)
		{
			XmlElement typed = null;
			foreach (XmlNode child in valueNode.ChildNodes)
			{
				if (child.NodeType == XmlNodeType.Element)
				{
					typed = (XmlElement)child;
					break;
				}
			}
			if (typed == null)
			{
				return valueNode.InnerText;
			}

			string text = typed.InnerText;
			switch (typed.Name)
			{
				case "string":
					return text;
				case "int":
				case "i4":
					return int.Parse(text.Trim(), CultureInfo.InvariantCulture);
				case "boolean":
					return text.Trim() == "1";
				case "double":
					return double.Parse(text.Trim(), CultureInfo.InvariantCulture);
				case "struct":
					XmlRpcStruct result = new XmlRpcStruct();
					foreach (XmlNode member in typed.SelectNodes("member"))
					{
						XmlNode name = member.SelectSingleNode("name");
						XmlNode memberValue = member.SelectSingleNode("value");
						if (name != null && memberValue != null)
						{
							result[name.InnerText] = ParseValue(memberValue);
						}
					}
					return result;
				case "array":
					XmlNodeList items = typed.SelectNodes("data/value");
					object[] array = new object[items.Count];
					for (int i = 0; i < items.Count; i++)
					{
						array[i] = ParseValue(items[i]);
					}
					return array;
				default:
					throw new Exception("The server's answer holds an XML-RPC type this client does not read: " + typed.Name + ".");
			}
		}

		/// <summary>
		/// Fits a parsed value to the declared return type, e.g. an object[] of strings to string[].
		/// </summary>
		private static object ConvertTo(object value, Type type)
		{
			if (type.IsInstanceOfType(value))
			{
				return value;
			}
			if (type.IsArray && value is object[])
			{
				object[] items = (object[])value;
				Type elementType = type.GetElementType();
				Array array = Array.CreateInstance(elementType, items.Length);
				for (int i = 0; i < items.Length; i++)
				{
					array.SetValue(ConvertTo(items[i], elementType), i);
				}
				return array;
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
