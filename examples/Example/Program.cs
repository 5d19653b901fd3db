// A caller's use of the library: verify one account through the gateway at URL.
// Usage, from the repository root: mono examples/Example/bin/Debug/net48/Example.exe URL ACCTNO ACCTNAME
using System;
using IxroTra;
using IxroTra.Entity;
using IxroTra.Response;

namespace Example
{
    static class Program
    {
        /// <summary>
        /// args[0] is the gateway URL, args[1] the account number and args[2] the account name;
        /// with fewer than three arguments the indexing throws IndexOutOfRangeException before
        /// anything is sent.
        /// </summary>
        static void Main(string[] args)
        {
            // outid is "EX" plus the time of day to the millisecond, so 14:03:07.123 gives
            // EX140307123; runs on one day get different ids only if they start at least a
            // millisecond apart.
            var entity = new AcctVerifyEntity
            {
                subdate = DateTime.Now.ToString("yyyyMMdd"),
                outid = "EX" + DateTime.Now.ToString("HHmmssfff"),
                acctno = args[1],
                acctname = args[2]
            };
            var header = new MsgHeader { msgType = "AcctVerify", version = "1.0", zipType = "1", returnEncrypt = true };
            // The key and certificate paths are relative, so the program has to be started from
            // the repository root, as the usage line says.
            var parameters = new SendParamters
            {
                wsAddr = args[0],
                signPfxPath = "stubs/certs/corp.pfx",
                signPfxPwd = "ixrotra",
                encryptCrtPath = "stubs/certs/bank.crt"
            };
            var response = new AcctVerifyResponse();
            // Send fills the response object passed to it, so its fields are read only after the
            // call returns.
            new MsgSender(header, entity, parameters).Send(response);
            Console.WriteLine("status: {0}", response.status);
            Console.WriteLine("procode: {0}", response.procode);
            Console.WriteLine("remark: {0}", response.remark);
            Console.WriteLine("acctname: {0}", response.acctname);
        }
    }
}
