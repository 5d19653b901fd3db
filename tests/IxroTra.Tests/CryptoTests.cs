/*
 * Checks the library's signing, encryption, gzip, hex and log helpers against the test keys in the
 * certs folder. Signatures are made with corp.pfx and checked with corp.crt, and encryption goes
 * to bank.crt and is opened with bank.pfx. Each test asserts one round trip or one refusal.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Xunit;

namespace IxroTra.Tests
{
    public class CryptoTests
    {
        [Fact]
        public void SignatureHoldsOnlyForItsTextAndKey()
        {
            const string text = "msgno=1&ziptype=0";
            string signature = Signer.SignMsg(text, Keys.Cert("corp.pfx"), Keys.Password);
            // The same signature must verify in three forms of the text: as a string, as its
            // bytes, and as those bytes in hex, where the last argument is true.
            Assert.True(Signer.VerifyMsg(text, signature, Keys.Cert("corp.crt"), false));
            Assert.True(Signer.VerifyMsg(StrUtil.StrToBytes(text), signature, Keys.Cert("corp.crt")));
            Assert.True(Signer.VerifyMsg(StrUtil.byteToHexStr(StrUtil.StrToBytes(text)), signature, Keys.Cert("corp.crt"), true));
            // A changed text, or the other party's certificate, must make the check fail.
            Assert.False(Signer.VerifyMsg("msgno=2&ziptype=0", signature, Keys.Cert("corp.crt"), false));
            Assert.False(Signer.VerifyMsg(text, signature, Keys.Cert("bank.crt"), false));
        }

        [Fact]
        public void SigningWithAMissingKeyFileSaysSo()
        {
            var ex = Assert.Throws<CryptographicException>(() => Signer.SignMsg("x", Keys.Cert("none.pfx"), Keys.Password));
            // The assertion looks for this exact phrase in the exception message, so rewording
            // that message in the library breaks this test.
            Assert.Contains("找不到签名文件", ex.Message);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(300)]
        public void EncryptedTextComesBackWhole(int length)
        {
            string text = new string('数', length);
            string cipher = Encryptor.Encrypt(text, Keys.Cert("bank.crt"));
            // The hex cipher length must be a multiple of 512 digits, which is whole 256-byte
            // blocks at two digits per byte, for the 1-character text and the 300-character text
            // alike.
            Assert.Equal(0, cipher.Length % 512);
            Assert.Equal(text, Encryptor.DecryptToString(cipher, Keys.Cert("bank.pfx"), Keys.Password));
            Assert.Equal(StrUtil.StrToBytes(text), Encryptor.DecryptToBytes(cipher, Keys.Cert("bank.pfx"), Keys.Password));
        }

        [Fact]
        public void EmptyMessageEncryptsToNothingAndEmptyCipherIsRefused()
        {
            // Encryption and decryption treat empty input differently: empty bytes encrypt to
            // nothing, but an empty cipher throws ArgumentOutOfRangeException, so an empty message
            // cannot make the round trip.
            Assert.Empty(Encryptor.Encrypt(new byte[0], Keys.Cert("bank.crt")));
            Assert.Throws<ArgumentOutOfRangeException>(() => Encryptor.Decrypt(new byte[0], Keys.Cert("bank.pfx"), Keys.Password));
        }

        [Fact]
        public void CompressedBytesComeBack()
        {
            byte[] data = StrUtil.StrToBytes("<detail>明细</detail>");
            Assert.Equal(data, Zipper.DeCompress(Zipper.Compress(data)));
            Assert.Equal(data, Zipper.DeCompress(Zipper.Compress("<detail>明细</detail>")));
        }

        [Fact]
        public void HexAndTextConvertBothWays()
        {
            Assert.Equal("0AFF10", StrUtil.byteToHexStr(new byte[] { 0x0A, 0xFF, 0x10 }));
            // Parsing ignores the space and accepts lower case, while output is upper case.
            Assert.Equal(new byte[] { 0x0A, 0xFF, 0x10 }, StrUtil.strToToHexByte("0a ff10"));
            Assert.Equal("户名", StrUtil.BytesToStr(StrUtil.StrToBytes("户名")));
        }

        [Fact]
        public void LoggedLineLandsInTodaysFile()
        {
            string line = "logged " + Guid.NewGuid();
            // Keys.LogFile takes its name from the date when it is read, so the write and the read
            // must fall on the same day.
            Logger.Log(line);
            Assert.Contains(line, File.ReadAllText(Keys.LogFile));
        }
    }
}
