/*
 * POST or SOAP, the transfer style held in send and receive parameters.
 */
namespace IxroTra
{
	public enum TransferType
	{
		Post,
		Soap
	}

}
