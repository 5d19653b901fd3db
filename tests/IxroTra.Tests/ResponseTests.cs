/*
 * Parses hand-written reply XML into each TransResponse type and checks the typed fields. Each
 * case runs twice, with CRLF between elements and compact. Parsed wraps the given fields in a
 * Reply root after a fixed status 0, procode 0000 and remark ok, and checks status and remark
 * before returning. Other cases cover the two-level BizTransQuery reply, a DOCTYPE in every
 * response type, and a non-numeric amount.
 */
using System;
using System.Linq;
using System.Xml;
using IxroTra.Response;
using Xunit;

namespace IxroTra.Tests
{
    public class ResponseTests
    {
        // A compact reply has no whitespace between its elements.
        static string Form(string xml, bool compact)
        {
            // Only "\r\n" is removed, so the compact form also puts the XML declaration directly
            // against the root tag.
            return compact ? xml.Replace("\r\n", "") : xml;
        }

        static T Parsed<T>(string fields, bool compact = false) where T : TransResponse, new()
        {
            // The new() constraint lets any response type with a public parameterless constructor
            // be built here.
            var response = new T();
            response.ParseFromString(Form("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<Reply>\r\n<status>0</status>\r\n<procode>0000</procode>\r\n<remark>ok</remark>\r\n" + fields + "</Reply>", compact));
            Assert.Equal("0", response.status);
            Assert.Equal("ok", response.remark);
            return response;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EachReplyTypeReadsItsOwnFields(bool compact)
        {
            // The base type reads only the three common fields, so an empty field list is enough.
            Assert.Equal("0000", Parsed<TransResponse>("", compact).procode);

            var single = Parsed<SingleTransResponse>("<chkdate>20261213</chkdate>\r\n<setwrkdate>20261212</setwrkdate>\r\n<netno>3</netno>\r\n<trnmoney>12.50</trnmoney>\r\n", compact);
            Assert.Equal("0000", single.procode);
            Assert.Equal("20261213", single.chkdate);
            Assert.Equal("20261212", single.setwrkdate);
            // netno is read as the int 3 and "12.50" as a decimal; decimal equality ignores scale,
            // so 12.50m equals 12.5m, just as "20.00" below equals 20m.
            Assert.Equal(3, single.netno);
            Assert.Equal(12.50m, single.trnmoney);

            var balance = Parsed<AcctBalQueryResponse>("<currency>CNY</currency>\r\n<balmoney>100.01</balmoney>\r\n", compact);
            Assert.Equal("CNY", balance.currency);
            Assert.Equal(100.01m, balance.balmoney);

            Assert.Equal("张三", Parsed<AcctVerifyResponse>("<acctname>张三</acctname>\r\n", compact).acctname);

            var bill = Parsed<BillQueryResponse>("<custname>Li</custname>\r\n<currency>CNY</currency>\r\n<billmoney>20.00</billmoney>\r\n<feemoney>0.50</feemoney>\r\n", compact);
            Assert.Equal("Li", bill.custname);
            Assert.Equal("CNY", bill.currency);
            Assert.Equal(20m, bill.billmoney);
            Assert.Equal(0.5m, bill.feemoney);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ListRepliesReadEveryDetail(bool compact)
        {
            // The second detail carries only lstno and acctno, so elements missing from a detail
            // must leave defaults rather than throw.
            var movements = Parsed<AcctDetailResponse>("<totalnum>2</totalnum>\r\n<details>\r\n" +
                "<detail>\r\n<wrkdate>20261201</wrkdate>\r\n<lstno>1</lstno>\r\n<chgtime>101010</chgtime>\r\n<acctno>A1</acctno>\r\n<chgtype>D</chgtype>\r\n<currency>CNY</currency>\r\n<chgmoney>5.25</chgmoney>\r\n<avlmoney>94.75</avlmoney>\r\n<reftrn>R1</reftrn>\r\n</detail>\r\n" +
                "<detail>\r\n<lstno>2</lstno>\r\n<acctno>A2</acctno>\r\n</detail>\r\n</details>\r\n", compact);
            Assert.Equal(2, movements.totalnum);
            Assert.Equal(2, movements.details.Count);
            var first = movements.details[0];
            // Comparing object arrays also compares types, so lstno must come back as an int and
            // the amounts as decimals.
            Assert.Equal(new object[] { "20261201", 1, "101010", "A1", "D", "CNY", 5.25m, 94.75m, "R1" },
                new object[] { first.wrkdate, first.lstno, first.chgtime, first.acctno, first.chgtype, first.currency, first.chgmoney, first.avlmoney, first.reftrn });
            Assert.Equal("A2", movements.details[1].acctno);

            var contracts = Parsed<ContractQueryResponse>("<totalnum>1</totalnum>\r\n<details>\r\n<detail>\r\n<lstno>1</lstno>\r\n<contractno>C9</contractno>\r\n<status>1</status>\r\n<oncelimit>500.00</oncelimit>\r\n<monthnumlimit>4</monthnumlimit>\r\n<payername>Wang</payername>\r\n</detail>\r\n</details>\r\n", compact);
            Assert.Equal(1, contracts.totalnum);
            var contract = Assert.Single(contracts.details);
            Assert.Equal("C9", contract.contractno);
            // The detail's own status of 1 lands on the detail, while contracts.status stays "0",
            // so a detail's status must not overwrite the reply's.
            Assert.Equal("1", contract.status);
            Assert.Equal(500m, contract.oncelimit);
            Assert.Equal(4, contract.monthnumlimit);
            Assert.Equal("Wang", contract.payername);
            Assert.Equal("0", contracts.status);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TransQueryReadsTheInnerLevelApart(bool compact)
        {
            var reply = new BizTransQueryResponse();
            // The outer status, remark and reqmsgno fill status, remark and reqmsgno. The body's
            // status and remark fill status2 and remark2, and procode comes from the body
            // ("0000"), not from the outer "root".
            reply.ParseFromString(Form("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<BizTransQuery>\r\n<status>0</status>\r\n<remark>outer</remark>\r\n<procode>root</procode>\r\n<reqmsgno>7</reqmsgno>\r\n<body>\r\n" +
                "<procode>0000</procode>\r\n<status>2</status>\r\n<remark>inner</remark>\r\n<otransno>5</otransno>\r\n<payaccno>P1</payaccno>\r\n<totalnum>1</totalnum>\r\n<trnmoney>9.99</trnmoney>\r\n" +
                "<details>\r\n<detail>\r\n<lstno>1</lstno>\r\n<outid>O1</outid>\r\n<dtstatus>ok</dtstatus>\r\n<dtprocode>00</dtprocode>\r\n<paymoney>10.00</paymoney>\r\n<dttrnmoney>9.99</dttrnmoney>\r\n<dtremark>paid</dtremark>\r\n</detail>\r\n</details>\r\n</body>\r\n</BizTransQuery>", compact));
            Assert.Equal(new[] { "0", "outer", "7", "0000", "2", "inner", "P1" },
                new[] { reply.status, reply.remark, reply.reqmsgno, reply.procode, reply.status2, reply.remark2, reply.payaccno });
            Assert.Equal(5, reply.otransno);
            Assert.Equal(1, reply.totalnum);
            Assert.Equal(9.99m, reply.trnmoney);
            var detail = Assert.Single(reply.detaillist);
            // Inside a detail, the dt-prefixed elements fill status, procode, trnmoney and remark,
            // while paymoney keeps its own name.
            Assert.Equal(new object[] { 1, "O1", "ok", "00", 10m, 9.99m, "paid" },
                new object[] { detail.lstno, detail.outid, detail.status, detail.procode, detail.paymoney, detail.trnmoney, detail.remark });
        }

        [Fact]
        public void ReplyWithADocumentTypeIsRefused()
        {
            // Every type assignable to TransResponse, TransResponse itself included, must have a
            // parameterless constructor for CreateInstance and must throw XmlException on the DTD.
            foreach (var type in typeof(TransResponse).Assembly.GetTypes().Where(t => typeof(TransResponse).IsAssignableFrom(t)))
                Assert.Throws<XmlException>(() => ((TransResponse)Activator.CreateInstance(type)).ParseFromString(
                    "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<!DOCTYPE r [<!ENTITY e \"v\">]>\r\n<r>\r\n<status>&e;</status>\r\n</r>"));
        }

        [Fact]
        public void NonNumericAmountThrows()
        {
            // A bad amount must surface as XmlException exactly; a FormatException would fail this
            // assertion.
            Assert.Throws<XmlException>(() => Parsed<AcctBalQueryResponse>("<balmoney>abc</balmoney>\r\n"));
        }
    }
}
