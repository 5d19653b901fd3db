/*
 * Checks the three body readers: MsgSender and DirectMsgSender, which take hex, and MsgReceiver,
 * which takes Base64. Each is given the same signed header and receive parameters. Each reader
 * must return the XML or entity from an intact body and throw on a body with one bit changed.
 */
using System;
using IxroTra.Entity;
using Xunit;

namespace IxroTra.Tests
{
    /// <summary>Bodies made the gateway's way: zipped, encrypted for corp.crt, signed with bank.pfx.</summary>
    public class MessageBodyTests
    {
        const string Xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<AcctVerify>\r\n<acctno>6222001</acctno>\r\n<acctname>张三</acctname>\r\n</AcctVerify>";

        static ReceiveParameters Receive()
        {
            // The receiving side checks the signature with bank.crt and decrypts with corp.pfx,
            // the reverse of the keys a sender uses.
            return new ReceiveParameters
            {
                verifyCrtPath = Keys.Cert("bank.crt"), decryptPfxPath = Keys.Cert("corp.pfx"),
                decryptPfxPwd = Keys.Password, encryptFlag = true
            };
        }

        static MsgHeader Signed(byte[] body)
        {
            // The signature covers the encrypted bytes, not the XML. It goes into the header as
            // hex, with zipType "1" so that readers gunzip after decrypting.
            byte[] signature = Signer.SignBytes(body, Keys.Cert("bank.pfx"), Keys.Password);
            return new MsgHeader { zipType = "1", signature = StrUtil.byteToHexStr(signature) };
        }

        [Fact]
        public void EachReaderOpensAGatewayBody()
        {
            byte[] body = Encryptor.Encrypt(Zipper.Compress(Xml), Keys.Cert("corp.crt"));
            MsgHeader header = Signed(body);
            string hex = StrUtil.byteToHexStr(body);
            Assert.Equal(Xml, new MsgSender(header, null, null).ParseMsgBody(hex, Receive()));
            Assert.Equal(Xml, new DirectMsgSender(header, null, null).ParseMsgBody(hex, Receive()));
            // With no entity set, MsgReceiver returns an AcctVerifyEntity for this AcctVerify
            // body; when a ContractChangeEntity is set first, that type is filled instead.
            var entity = (AcctVerifyEntity)new MsgReceiver(header, Receive()).ParseMsgBody(Convert.ToBase64String(body));
            Assert.Equal("张三", entity.acctname);
            Assert.Equal("6222001", entity.acctno);
            var contract = new MsgReceiver(header, Receive()) { entity = new ContractChangeEntity() }.ParseMsgBody(Convert.ToBase64String(body));
            Assert.Equal("张三", Assert.IsType<ContractChangeEntity>(contract).acctname);
        }

        [Fact]
        public void EachReaderRefusesATamperedBody()
        {
            byte[] body = Encryptor.Encrypt(Zipper.Compress(Xml), Keys.Cert("corp.crt"));
            MsgHeader header = Signed(body);
            // One bit flipped after signing. Assert.Throws<Exception> passes only for
            // System.Exception itself, not for a subclass such as CryptographicException.
            body[10] ^= 1;
            string hex = StrUtil.byteToHexStr(body);
            Assert.Throws<Exception>(() => new MsgSender(header, null, null).ParseMsgBody(hex, Receive()));
            Assert.Throws<Exception>(() => new DirectMsgSender(header, null, null).ParseMsgBody(hex, Receive()));
            Assert.Throws<Exception>(() => new MsgReceiver(header, Receive()).ParseMsgBody(Convert.ToBase64String(body)));
        }
    }
}
