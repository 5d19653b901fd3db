namespace IxroTra
{
	class XmlUtil
	{
		public XmlUtil()
		{
		}
	}
}
