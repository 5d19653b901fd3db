using System.Xml;

namespace IxroTra
{
	/// <summary>
	/// Steps the parse loops through a message. A ReadElementContentAs call already leaves the
	/// reader on the node after the element, which is the next element when no whitespace comes
	/// between them, so Read moves on only from a node that the loop has already seen.
	/// </summary>
	class XmlUtil
	{
		XmlReader reader;
		/// <summary>
		/// Line and position of the node returned by the previous call.
		/// </summary>
		int line, position;

		public XmlUtil()
		{
		}

		public XmlUtil(XmlReader reader)
		{
			this.reader = reader;
		}

		public bool Read()
		{
			IXmlLineInfo info = (IXmlLineInfo)reader;
			// A reader that is not yet interactive is always advanced. Otherwise it moves only if
			// it still sits on the node returned last time. The cast requires a reader that
			// implements IXmlLineInfo.
			bool seen = reader.ReadState != ReadState.Interactive || (info.LineNumber == line && info.LinePosition == position);
			if (seen && !reader.Read())
				return false;
			line = info.LineNumber;
			position = info.LinePosition;
			return true;
		}
	}
}
