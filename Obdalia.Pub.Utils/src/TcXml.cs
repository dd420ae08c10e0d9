namespace Obdalia.Pub.Utils
{
	using System;
	using System.Data;
	using System.Globalization;
	using System.Text;
	using System.Xml;
	
	/// <summary>
	/// utilites related to XML
	/// </summary>
	public static class TcXml
	{
		/// <summary>
		/// serialize some characters (hexa 0 to 1F excepted 9, A and D) to &#x00; values
		/// should be used for any object/data to xml serialization
		/// </summary>
		/// <param name="sValue"></param>
		/// <returns></returns>
		public static string SerializeHexChars( string sValue )
		{
			// A null sValue throws inside the try and is rethrown wrapped, with the method name
			// and value in the message.
			StringBuilder str = new StringBuilder();
			try
			{
				for (int i = 0; i< sValue.Length; i++)
				{
					char c = sValue[i];
					// Control characters other than tab, LF and CR are written as hex references,
					// so 0x1 becomes "&#x1;" with no leading zero. The (byte) cast keeps only the
					// low 8 bits, which is exact here because c is below 0x20.
					if ( c < 0x20 && c != 0x9 && c != 0xA && c != 0xD ) str.AppendFormat( "&#x{0:X};", (byte)c );
					else str.Append( c );
				}
			}
			catch( Exception e )
			{
				throw new Exception(string.Format("{0}, value=\"{1}\"","SerializeHexChars()", sValue), e);
			}
			return str.ToString();
		}
		/// <summary>
		/// this function puts a value into a XmlElement
		/// it is better to use this fonction to serialize things into
		/// XML data, then write the xml data to a xml stream or file, 
		/// as the xml writer does not check XML chars (against e.g. cariage returns)
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string SerializeElement( string value )
		{
			StringBuilder str = new StringBuilder();
			try
			{
				for( int i = 0; i < value.Length; i++ )
				{
					// Tab, LF and CR pass through unchanged in element text. Quotes are not
					// escaped, so the result is only for element content, not for attributes.
					if ( value[i] < 0x20 && value[i] != 0x9 && value[i] != 0xA && value[i] != 0xD ) str.AppendFormat( "&#x{0:X};", ( byte )value[ i ] );
					else
					{
						switch( value[ i ]  )
						{
							case '&': str.Append( "&amp;" ); break;
							case '<': str.Append( "&lt;" ); break;
							case '>': str.Append( "&gt;" ); break;
							default: str.Append( value[ i ] ); break;
						}
					}
				}
				return str.ToString();
			}
			catch( Exception e )
			{
				throw new Exception(string.Format("{0}, value=\"{1}\"","SerializeElement", value), e);
			}
		}
		
		/// <summary>
		/// put a value from CData section to XML Attribute, serializing all XML characters by &#xx; code
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string SerializeAttribute( string value )
		{
			StringBuilder str = new StringBuilder();
			try
			{
				for( int i = 0; i < value.Length; i++ )
				{
					// Unlike elements, LF and CR are also encoded here (a LF becomes "&#xA;").
					// This keeps line breaks from being normalized to spaces when the attribute is
					// parsed back.
					if( value[ i ] < 0x20 && value[ i ] != 0x9 ) str.AppendFormat( "&#x{0:X};", ( byte )value[ i ] );
					else
					{
						switch( value[ i ] )
						{
							case '&': str.Append( "&amp;" ); break;
							case '<': str.Append( "&lt;" ); break;
							case '>': str.Append( "&gt;" ); break;
							// The apostrophe is left as is, so the result must go inside a
							// double-quoted attribute.
							case '\"': str.Append( "&quot;" ); break;
							default: str.Append( value[ i ] ); break;
						}
					}
				}
				return str.ToString();
			}
			catch( Exception e )
			{
				throw new Exception(string.Format("{0}, value=\"{1}\"","SerializeAttribute", value), e);
			}
		}
		/// <summary>
		/// deserialize XML element and CDATA section. 
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string DeserializeElement( string value )
		{
			int length = value.Length;
			int index2;
			StringBuilder builder = new StringBuilder();
			try
			{
				for( int i = 0; i < length; i++ )
				{
					switch( value[ i ] )
					{
						case '&':
							// Each bounds check comes before the Substring call, so a trailing '&'
							// near the end of the string falls through to the literal '&' branch.
							if( i + 5 <= length && value.Substring( i, 5 ) == "&amp;" )
							{
								builder.Append( '&' );
								// The step is the entity length minus one, because the for loop
								// adds the last 1.
								i += 4;
							}
							else if( i + 4 <= length && value.Substring( i, 4 ) == "&lt;" )
							{
								builder.Append( '<' );
								i += 3;
							}
							else if( i + 4 <= length && value.Substring( i, 4 ) == "&gt;" )
							{
								builder.Append( '>' );
								i += 3;
							}
							else if( i + 5 <= length && value.Substring( i, 3 ) == "&#x" )
							{
								index2 = value.IndexOf( ';', i + 3 );
								// The value is parsed as a byte, so only references up to FF
								// decode. "&#x41;" gives 'A', while "&#x100;" fails with an
								// overflow and is reported through the wrapper.
								builder.Append( ( char )byte.Parse( value.Substring( i + 3, index2 - i - 3 ), NumberStyles.HexNumber ) );
								// i is set to the ';' position, and the loop increment moves past
								// it.
								i = index2;
							}
							else builder.Append( '&' );
							break;
						default:
							builder.Append( value[ i ] );
							break;
					}
				}
				return builder.ToString();
			}
			catch( Exception e )
			{
				throw new Exception( string.Format( "{0}, value=\"{1}\"", "DeserializeElement", value ), e );
			}
		}

		/// <summary>
		/// deserialize XML attribute value
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string DeserializeAttribute( string value )
		{
			int length = value.Length;
			int index2;
			StringBuilder builder = new StringBuilder();
			try
			{
				for( int i = 0; i < length; i++ )
				{
					switch( value[ i ] )
					{
						case '&':
							if( i + 5 <= length && value.Substring( i, 5 ) == "&amp;" )
							{
								builder.Append( '&' );
								i += 4;
							}
							else if( i + 6 <= length && value.Substring( i, 6 ) == "&quot;" )
							{
								builder.Append( '\"' );
								i += 5;
							}
							else if( i + 4 <= length && value.Substring( i, 4 ) == "&lt;" )
							{
								builder.Append( '<' );
								i += 3;
							}
							else if( i + 4 <= length && value.Substring( i, 4 ) == "&gt;" )
							{
								builder.Append( '>' );
								i += 3;
							}
							else if( i + 5 <= length && value.Substring( i, 3 ) == "&#x" )
							{
								index2 = value.IndexOf( ';', i + 3 );
								builder.Append( ( char )byte.Parse( value.Substring( i + 3, index2 - i - 3 ), NumberStyles.HexNumber ) );
								i = index2;
							}
							else builder.Append( '&' );
							break;
						default:
							builder.Append( value[ i ] );
							break;
					}
				}
				return builder.ToString();
			}
			catch( Exception e )
			{
				throw new Exception( string.Format( "{0}, value=\"{1}\"", "DeserializeAttribute", value ), e );
			}
		}
		
		/// <summary>
		/// building an XPath string literal (concat expression) from a value that may contain apostrophes
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string BuildXPathString(string value)
		{
			// The value is split on apostrophes, and each apostrophe is put back as a
			// double-quoted "'" literal. Example: O'Brien becomes concat('', 'O', "'", 'Brien').
			string[] parts = value.Split(new char[] { '\'' });
			string str = "";
			try
			{
				// The leading '' guarantees concat gets at least two arguments even when the value
				// has no apostrophe, since XPath concat needs two or more.
				str = str + "concat(''";
				for (int i = 0; i < parts.Length; i++)
				{
					str = str + ", '" + parts[i] + "'";
					if (i < parts.Length - 1)
					{
						str = str + ", \"'\"";
					}
				}
				str = str + ")";
				return str;
			}
			catch (Exception exception)
			{
				throw new Exception(string.Format("{0}, value=\"{1}\"", "DeserializeAttribute", value), exception);
			}
		}

		/// <summary>
		/// converting DataRow to XML
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public static string DataRowToXml( DataRow row, string RootNode )
		{
			StringBuilder str = new StringBuilder();
			// An empty RootNode produces a fragment made only of sibling column elements, with no
			// wrapping element.
			if( RootNode.Length > 0 ) str.AppendFormat( "<{0}>", RootNode );
			foreach ( DataColumn col in row.Table.Columns )
			{
				// Non-null DateTime columns use the sortable "s" format, for example
				// 2020-01-31T14:05:00, with no offset. Every other value goes in CDATA. Null
				// values come out as empty text, because DBNull.ToString() returns an empty
				// string.
				if ( col.DataType == Type.GetType("System.DateTime") && ! row.IsNull( col ) ) str.AppendFormat("<{0}>{1}</{0}>",col.Caption, ((DateTime) row[col]).ToString("s"));
				else str.AppendFormat( "<{0}><![CDATA[{1}]]></{0}>", col.Caption, row[col].ToString());	
			}
			if( RootNode.Length > 0 )  str.AppendFormat( "</{0}>", RootNode );
			return str.ToString();
		}

		/// <summary>
		///converting XML string to Xml Node
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static XmlNode StringToXml( string str )
		{
			XmlDocument xml = new XmlDocument();
			// With the resolver set to null, external DTDs and entities are not fetched while the
			// string is parsed.
			xml.XmlResolver = null;
			xml.InnerXml = str;
			return xml.DocumentElement;
		}

		/// <summary>
		/// getting the content of a XML tag and using it to initialize a value of the type of DefaultValue
		/// </summary>
		/// <param name="Data"></param>
		/// <param name="Query"></param>
		/// <param name="DefaultValue"></param>
		/// <returns></returns>
		public static object GetValueFromXml(XmlNode Data, string Query, object DefaultValue)
		{
			XmlNode valueNode;
			// A missing node returns DefaultValue unchanged, and so does a failed conversion.
			if ((valueNode = Data.SelectSingleNode(Query)) == null)
				return DefaultValue;
			try
			{
				// The target type comes from DefaultValue, so DefaultValue must not be null. A
				// null DefaultValue throws NullReferenceException, which the catch turns into
				// returning null.
				return Convert.ChangeType(valueNode.InnerText, DefaultValue.GetType());
			}
			catch
			{
				return DefaultValue;
			}
		}

		/// <summary>
		/// the same version with a type specified for creating .NET type
		/// </summary>
		/// <param name="Data"></param>
		/// <param name="Query"></param>
		/// <param name="DefaultValue"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public static object GetValueFromXml(XmlNode Data, string Query, object DefaultValue, Type type)
		{
		    XmlNode valueNode;
		    if ((valueNode = Data.SelectSingleNode(Query)) == null)
		        return DefaultValue;
		    try
		    {
		        // Convert.ChangeType uses the current culture, so a value such as "1.5" can fail
		        // or parse differently depending on the locale, and the default is returned on
		        // failure.
		        return Convert.ChangeType(valueNode.InnerText, type);
		    }
		    catch
		    {
		        return DefaultValue;
		    }
		}
	}
	
}
