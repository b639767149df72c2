// Stand-in for Aspose.Email's message and SMTP client types: MailMessage, MailAddress, Attachment and SmtpClient.
// The message is turned into a MimeKit message and sent with MailKit's SMTP client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Aspose.Email
{
    public class MailAddress
    {
        public MailAddress(string address) : this(address, null) { }

        public MailAddress(string address, string displayName)
        {
            if (string.IsNullOrWhiteSpace(address) || !MimeKit.MailboxAddress.TryParse(address, out _))
                throw new FormatException($"'{address}' is not a valid e-mail address.");
            Address = address;
            DisplayName = displayName;
        }

        public string Address { get; }

        public string DisplayName { get; }

        internal MimeKit.MailboxAddress ToMime() => new(DisplayName ?? "", Address);
    }

    public class MailAddressCollection : List<MailAddress> { }

    public class SmtpException : Exception
    {
        public SmtpException(string message, Exception inner, int statusCode) : base(message, inner)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }

        public string ErrorDetails => InnerException?.Message;
    }
}

namespace Aspose.Email
{
    public class Attachment
    {
        public Attachment(Stream contentStream, string name, string mediaType)
        {
            ContentStream = contentStream;
            Name = name;
            MediaType = mediaType;
        }

        public Attachment(string fileName) : this(File.OpenRead(fileName), Path.GetFileName(fileName), MimeKit.MimeTypes.GetMimeType(fileName)) { }

        public Stream ContentStream { get; }

        public string Name { get; }

        public string MediaType { get; }
    }
}

namespace Aspose.Email
{
    public class MailMessage : IDisposable
    {
        public MailAddress From { get; set; }

        public MailAddressCollection To { get; } = new();

        public MailAddressCollection CC { get; } = new();

        public MailAddressCollection Bcc { get; } = new();

        public string Subject { get; set; }

        public string Body { get; set; }

        public bool IsBodyHtml { get; set; }

        public List<Attachment> Attachments { get; } = new();

        internal MimeKit.MimeMessage ToMime()
        {
            var message = new MimeKit.MimeMessage { Subject = Subject ?? "" };
            if (From != null)
                message.From.Add(From.ToMime());
            To.ForEach(a => message.To.Add(a.ToMime()));
            CC.ForEach(a => message.Cc.Add(a.ToMime()));
            Bcc.ForEach(a => message.Bcc.Add(a.ToMime()));
            var body = new MimeKit.BodyBuilder();
            if (IsBodyHtml)
                body.HtmlBody = Body;
            else
                body.TextBody = Body;
            foreach (var attachment in Attachments)
                body.Attachments.Add(attachment.Name, attachment.ContentStream, MimeKit.ContentType.Parse(attachment.MediaType ?? "application/octet-stream"));
            message.Body = body.ToMessageBody();
            return message;
        }

        public void Dispose() => Attachments.ForEach(a => a.ContentStream?.Dispose());
    }
}

namespace Aspose.Email.Clients
{
    public enum SecurityOptions { None, SSLExplicit, SSLImplicit, Auto }
}

namespace Aspose.Email.Clients.Smtp
{
    using Aspose.Email.Clients;
    using MailKit.Net.Smtp;
    using MailKit.Security;

    public class SmtpClient : IDisposable
    {
        private MailKit.Net.Smtp.SmtpClient _client;

        public SmtpClient(string host, int port, string username, string password, SecurityOptions securityOptions)
            : this(host, port, username, password, false, securityOptions) { }

        /// <summary>With useOAuth the password is the OAuth 2 access token.</summary>
        public SmtpClient(string host, int port, string username, string password, bool useOAuth, SecurityOptions securityOptions)
        {
            Host = host;
            Port = port;
            Username = username;
            Password = password;
            UseOAuth = useOAuth;
            SecurityOptions = securityOptions;
        }

        public string Host { get; }
        public int Port { get; }
        public string Username { get; }
        public string Password { get; }
        public bool UseOAuth { get; }
        public SecurityOptions SecurityOptions { get; }
        public bool EnableLogger { get; set; }
        public string LogFileName { get; set; }
        /// <summary>The name the client gives in its EHLO/HELO greeting.</summary>
        public string HelloMessage { get; set; }
        /// <summary>Milliseconds.</summary>
        public int Timeout { get; set; } = 100000;

        private SecureSocketOptions SocketOptions => SecurityOptions switch
        {
            SecurityOptions.None => SecureSocketOptions.None,
            SecurityOptions.SSLExplicit => SecureSocketOptions.StartTls,
            SecurityOptions.SSLImplicit => SecureSocketOptions.SslOnConnect,
            _ => SecureSocketOptions.Auto,
        };

        private async Task ConnectAsync()
        {
            // The protocol log is written when logging is on and a log file is named (the setting is read on the first connect).
            _client ??= EnableLogger && !string.IsNullOrEmpty(LogFileName)
                ? new MailKit.Net.Smtp.SmtpClient(new MailKit.ProtocolLogger(LogFileName))
                : new MailKit.Net.Smtp.SmtpClient();
            if (_client.IsConnected)
                return;
            if (!string.IsNullOrEmpty(HelloMessage))
                _client.LocalDomain = HelloMessage;
            _client.Timeout = Timeout;
            try
            {
                await _client.ConnectAsync(Host, Port, SocketOptions);
                if (!string.IsNullOrEmpty(Username) && _client.Capabilities.HasFlag(SmtpCapabilities.Authentication))
                {
                    if (UseOAuth)
                        await _client.AuthenticateAsync(new SaslMechanismOAuth2(Username, Password));
                    else
                        await _client.AuthenticateAsync(Username, Password ?? "");
                }
            }
            catch (MailKit.Net.Smtp.SmtpCommandException ex)
            {
                throw new SmtpException(ex.Message, ex, (int)ex.StatusCode);
            }
            catch (MailKit.Security.AuthenticationException ex)
            {
                throw new SmtpException(ex.Message, ex, 535);
            }
        }

        public void Send(MailMessage message) => SendAsync(message).GetAwaiter().GetResult();

        public async Task SendAsync(MailMessage message)
        {
            await ConnectAsync();
            try
            {
                await _client.SendAsync(message.ToMime());
            }
            catch (SmtpCommandException ex)
            {
                throw new SmtpException(ex.Message, ex, (int)ex.StatusCode);
            }
        }

        /// <summary>Connects and signs in; false when the server refuses the credentials.</summary>
        public async Task<bool> ValidateCredentialsAsync()
        {
            try
            {
                await ConnectAsync();
                return true;
            }
            catch (SmtpException ex) when (ex.InnerException is MailKit.Security.AuthenticationException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            if (_client == null)
                return;
            if (_client.IsConnected)
                _client.Disconnect(true);
            _client.Dispose();
        }
    }
}
