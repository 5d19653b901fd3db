using System;
using System.IO;
using System.Web;
using IxroTra.Entity;
using IxroTra.Response;
using Xunit;

namespace IxroTra.Tests
{
    public class SendTests
    {
        static SendParamters Params(string signPfx = "corp.pfx", bool encrypt = true)
        {
            return new SendParamters
            {
                wsAddr = Keys.GatewayUrl, signPfxPath = Keys.Cert(signPfx), signPfxPwd = Keys.Password,
                encryptCrtPath = Keys.Cert("bank.crt"), encryptFlag = encrypt
            };
        }

        static MsgHeader Header(string zipType, bool returnEncrypt)
        {
            return new MsgHeader { msgType = "AcctVerify", version = "1.0", zipType = zipType, returnEncrypt = returnEncrypt };
        }

        /// <summary>
        /// All four pairs of zip type and reply encryption.
        /// </summary>
        public static TheoryData<string, bool> ReplyForms = new TheoryData<string, bool>
        {
            { "0", false }, { "0", true }, { "1", false }, { "1", true }
        };

        static AcctVerifyEntity Account()
        {
            return new AcctVerifyEntity { subdate = "20261213", outid = "T1", acctno = "6222001", acctname = "Zhang & San" };
        }

        [Theory]
        [MemberData(nameof(ReplyForms))]
        public void MsgSenderReadsEachReplyForm(string zipType, bool returnEncrypt)
        {
            var response = new AcctVerifyResponse();
            new MsgSender(Header(zipType, returnEncrypt), Account(), Params()).Send(response);
            Assert.Equal("0", response.status);
            Assert.Equal("Zhang & San", response.acctname);
            Assert.Equal(zipType == "1", response.bodyZip);
            Assert.Equal(returnEncrypt, response.bodyEncrypt);
        }

        [Theory]
        [MemberData(nameof(ReplyForms))]
        public void DirectMsgSenderReadsEachReplyForm(string zipType, bool returnEncrypt)
        {
            var response = new AcctVerifyResponse();
            new DirectMsgSender(Header(zipType, returnEncrypt), Account().ToMsgString(), Params()).Send(response);
            Assert.Equal("0", response.status);
            Assert.Equal("Zhang & San", response.acctname);
        }

        [Fact]
        public void UnencryptedRequestIsAccepted()
        {
            var response = new AcctVerifyResponse();
            new MsgSender(Header("1", true), Account(), Params(encrypt: false)).Send(response);
            Assert.Equal("0", response.status);
            Assert.Equal("Zhang & San", response.acctname);
        }

        [Fact]
        public void RequestSignedWithTheWrongKeyIsRefused()
        {
            var response = new AcctVerifyResponse();
            new MsgSender(Header("1", false), Account(), Params("bank.pfx")).Send(response);
            Assert.Equal("1", response.status);
            Assert.Equal("signature check failed", response.remark);
            Assert.Null(response.acctname);
        }

        [Fact]
        public void ReplyThatCannotBeOpenedThrows()
        {
            var parameters = Params();
            // AnswerOnce serves this plain XML once while its header says the body is encrypted;
            // Send must throw FormatException rather than return.
            parameters.wsAddr = Keys.AnswerOnce("<Reply>\r\n<status>0</status>\r\n</Reply>", "1");
            Assert.Throws<FormatException>(() => new MsgSender(Header("0", true), Account(), parameters).Send(new AcctVerifyResponse()));
        }

        [Fact]
        public void EncryptedBodiesAreNotLoggedInPlain()
        {
            var account = Account();
            // A fresh Guid occurs nowhere else, so finding it absent from today's shared log shows
            // the encrypted body was not written there in plain.
            account.outid = Guid.NewGuid().ToString();
            var response = new AcctVerifyResponse();
            new MsgSender(Header("1", true), account, Params()).Send(response);
            Assert.Equal("0", response.status);
            Assert.DoesNotContain(account.outid, File.ReadAllText(Keys.LogFile));
        }

        [Fact]
        public void MsgBodyIsZippedAndEncryptedOnlyWhenAsked()
        {
            string xml = Account().ToMsgString();
            // Plain is the hex of the XML, zipType "1" is the hex of its gzip, and with encryption
            // the hex must be decrypted with bank.pfx before gunzipping, so zipping comes before
            // encryption.
            string plain = new MsgSender(Header("0", false), Account(), Params(encrypt: false)).PackageMsgBody();
            Assert.Equal(xml, StrUtil.BytesToStr(StrUtil.strToToHexByte(plain)));
            string zipped = new MsgSender(Header("1", false), Account(), Params(encrypt: false)).PackageMsgBody();
            Assert.Equal(xml, StrUtil.BytesToStr(Zipper.DeCompress(StrUtil.strToToHexByte(zipped))));
            string sealedBody = new MsgSender(Header("1", false), Account(), Params()).PackageMsgBody();
            byte[] opened = Encryptor.DecryptToBytes(sealedBody, Keys.Cert("bank.pfx"), Keys.Password);
            Assert.Equal(xml, StrUtil.BytesToStr(Zipper.DeCompress(opened)));
        }

        [Fact]
        public void PostLeavesOutEmptyFieldsAndIsSigned()
        {
            string post = new MsgSender(Header("0", false), Account(), Params()).PackagePostMsg();
            // Empty fields such as respurl and resptype are left out. The signature comes last and
            // covers everything before "&signature=", whose 11 characters are skipped before the
            // URL-encoded signature is decoded.
            Assert.StartsWith("gatewayversion=2.0&msgbody=", post);
            Assert.DoesNotContain("respurl=", post);
            Assert.DoesNotContain("resptype=", post);
            int at = post.IndexOf("&signature=");
            Assert.True(Signer.VerifyMsg(post.Substring(0, at), HttpUtility.UrlDecode(post.Substring(at + 11)), Keys.Cert("corp.crt"), false));
        }
    }
}
