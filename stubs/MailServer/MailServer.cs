// Stand-in for the world's mail servers: a small SMTP server on 127.0.0.1:25 that knows the mailboxes
// listed in the file given as its argument (one address a line). VRFY answers 250 for a known mailbox and
// 252 (cannot verify) for another; RCPT TO answers 250 for a known mailbox and 550 for an unknown one.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

class MailServer
{
    static string[] _mailboxes;

    static void Main(string[] args)
    {
        _mailboxes = File.ReadAllLines(args[0]);
        var listener = new TcpListener(IPAddress.Loopback, 25);
        listener.Start();
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)).Start();
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (var reader = new StreamReader(client.GetStream()))
        using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
        {
            writer.WriteLine("220 localhost SMTP stand-in");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var verb = line.Split(' ')[0].ToUpperInvariant();
                var argument = line.Substring(verb.Length).Trim();
                if (verb == "EHLO" || verb == "HELO" || verb == "MAIL") writer.WriteLine("250 OK");
                else if (verb == "VRFY") writer.WriteLine(Known(argument) ? "250 OK" : "252 Cannot VRFY user");
                else if (verb == "RCPT") writer.WriteLine(Known(argument) ? "250 OK" : "550 No such user here");
                else if (verb == "QUIT") { writer.WriteLine("221 Bye"); return; }
                else writer.WriteLine("502 Command not implemented");
            }
        }
    }

    static bool Known(string argument)
    {
        var address = argument.Substring(argument.IndexOf(':') + 1).Trim('<', '>', ' ');
        return Array.Exists(_mailboxes, m => string.Equals(m.Trim(), address, StringComparison.OrdinalIgnoreCase));
    }
}
