// Stand-in for the ActiveUp.Net.Mail library (MailSystem.NET), which no package registry serves:
// only the members List Janitor calls. MX look-ups go through DnsClient, SMTP is a plain TCP dialogue.
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using DnsClient;

namespace ActiveUp.Net.Mail
{
    public class MxRecord
    {
        public string Exchange;
        public int Preference;
    }

    public class MxRecordCollection : CollectionBase
    {
        public void Add(MxRecord record) { List.Add(record); }

        public MxRecord GetPrefered()
        {
            return InnerList.Cast<MxRecord>().OrderBy(r => r.Preference).FirstOrDefault();
        }
    }

    public static class Validator
    {
        /// <summary>the domain's MX records; empty when it has none, null when no DNS server answered</summary>
        public static MxRecordCollection GetMxRecords(string domain)
        {
            var server = Environment.GetEnvironmentVariable("DNS_SERVER");
            LookupClient client;
            if (string.IsNullOrEmpty(server))
            {
                client = new LookupClient();
            }
            else
            {
                var parts = server.Split(':');
                client = new LookupClient(IPAddress.Parse(parts[0]), parts.Length > 1 ? int.Parse(parts[1]) : 53);
            }
            try
            {
                var records = new MxRecordCollection();
                foreach (var mx in client.Query(domain, QueryType.MX).Answers.MxRecords())
                {
                    records.Add(new MxRecord { Exchange = mx.Exchange.Value.TrimEnd('.'), Preference = mx.Preference });
                }
                return records;
            }
            catch (DnsResponseException)
            {
                return null;
            }
        }

        public static bool ValidateSyntax(string address)
        {
            return Regex.IsMatch(address, @"^[^@\s]+@[^@\s]+\.[^@\s.]+$");
        }
    }

    public static class Tokenizer
    {
        public const string NewLine = "\r\n";
    }

    public class SmtpException : Exception
    {
        public SmtpException(string message) : base(message) { }
    }

    public class SmtpClient
    {
        TcpClient _tcp;
        NetworkStream _stream;

        public int SendTimeout { get; set; }
        public int ReceiveTimeout { get; set; }

        public NetworkStream GetStream() { return _stream; }

        public void Connect(string host)
        {
            _tcp = new TcpClient { SendTimeout = SendTimeout, ReceiveTimeout = ReceiveTimeout };
            _tcp.Connect(host, 25);
            _stream = _tcp.GetStream();
            Expect("220");
        }

        public void Ehlo(string domain) { Command("EHLO " + domain, "250"); }

        public void Helo(string domain) { Command("HELO " + domain, "250"); }

        public void MailFrom(string address) { Command("MAIL FROM:<" + address + ">", "250"); }

        public void RcptTo(string address) { Command("RCPT TO:<" + address + ">", "250"); }

        public void Disconnect()
        {
            Command("QUIT", "221");
            _tcp.Close();
        }

        void Command(string command, string code)
        {
            var bytes = Encoding.ASCII.GetBytes(command + Tokenizer.NewLine);
            _stream.Write(bytes, 0, bytes.Length);
            Expect(code);
        }

        /// <summary>reads a reply byte by byte, so that nothing after it is taken from the stream</summary>
        void Expect(string code)
        {
            string line;
            do
            {
                var sb = new StringBuilder();
                int b;
                while ((b = _stream.ReadByte()) != -1 && b != '\n')
                {
                    if (b != '\r') sb.Append((char)b);
                }
                if (b == -1) throw new SmtpException("The connection has been closed by the remote server.");
                line = sb.ToString();
            } while (line.Length > 3 && line[3] == '-');
            if (!line.StartsWith(code)) throw new SmtpException(line);
        }
    }
}
