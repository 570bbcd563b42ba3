/*
 * Sends mail synchronously through `System.Net.Mail`, with exceptions left to the caller. The
 * shorter overloads take the server, port, TLS flag, credentials and sender from configuration
 * settings, with built-in defaults. The full overload starts from that configured client and then
 * overrides host and credentials with the caller's values. There the configured port and TLS
 * setting take precedence over the arguments.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;


namespace NorreRex.Helpers
{
    public static class EmailHelper
    {
        const string DefaultFromUser = "noreply@mailer.example";
        const string DefaultDomain = "mailer.example";

        const string DefaultEmailServer = "smtp.gmail.com";
        const int DefaultSSLPort = 587;
        const int DefaultPort = 25;


        /// <summary>
        /// Wraps the single path in a list. A null path is passed through to the `Attachment`
        /// constructor unchanged.
        /// </summary>
        public static void SendEmail(string _to, string _subject, string _body, string _attachment)
        {
	        List<string> attachments = new List<string>();
	        attachments.Add( _attachment );

	        SendEmail( _to, _subject, _body, attachments );
        }

	    /// <summary>
	    /// The sender comes from `getFrom`. Each string is opened as a file attachment.
	    /// `_attachments` must not be null here, unlike in the full overload.
	    /// </summary>
	    public static void SendEmail(string _to, string _subject, string _body, List<string> _attachments)
        {
            SmtpClient mailClient = SetupMailClient();

            MailMessage s = new MailMessage(getFrom(), _to, _subject, _body);
            foreach (string attachment in _attachments)
            {
                Attachment bhAttach = new Attachment(attachment);
                s.Attachments.Add(bhAttach);
            }

            mailClient.Send(s);
        }

		/// <summary>
		/// An empty `_from` falls back to the "EmailFrom" setting. CC and BCC are each added as one
		/// string, which `MailAddressCollection.Add` accepts as a comma-separated list of
		/// addresses.
		/// </summary>
		public static void SendEmail( string _from, string _to, string _cc, string _bcc, string _smtpServer, int _smtpPort, string _smtpUser, string _smtpPassword, bool _enableSSL, string _subject, string _body, List<string> _attachments )
		{
			SmtpClient mailClient = SetupMailClient( _smtpServer, _smtpPort, _smtpUser, _smtpPassword, _enableSSL );

			if ( string.IsNullOrEmpty( _from ) ) 
			{
				_from = Config.GetSettingValue( "EmailFrom" );
			}

			MailMessage s = new MailMessage( _from, _to, _subject, _body );

			if (!string.IsNullOrWhiteSpace(_cc))
			{
				s.CC.Add(_cc);
			}

			if (!string.IsNullOrWhiteSpace(_bcc))
			{
				s.Bcc.Add(_bcc);
			}

			if ( _attachments != null ) 
			{
				foreach ( string attachment in _attachments ) 
				{
					Attachment bhAttach = new Attachment( attachment );
					s.Attachments.Add( bhAttach );
				}
			}

			mailClient.Send( s );
		}

        /// <summary>
        /// The sender is the "EmailFromUser" setting, or `DefaultFromUser` when that setting is not
        /// provided.
        /// </summary>
        public static void SendEmail(string _to, string _subject, string _body)
        {
            SmtpClient mailClient = SetupMailClient();

            MailMessage s = new MailMessage(Config.GetSettingValue("EmailFromUser", DefaultFromUser), _to, _subject, _body);
            mailClient.Send(s);
        }

        /// <summary>
        /// Joins the "EmailUserName" and "EmailDomain" settings with '@'. Each falls back to its
        /// default constant when empty.
        /// </summary>
        static string getFrom()
        {
            string user = Config.GetSettingValue("EmailUserName");
            if (string.IsNullOrEmpty(user))
            {
                user = DefaultFromUser;
            }

            string domain = Config.GetSettingValue("EmailDomain");
            if (string.IsNullOrEmpty(domain))
            {
                domain = DefaultDomain;
            }

            return string.Format("{0}@{1}", user, domain);
        }

        /// <summary>
        /// The port comes from "EmailPort", or 25 when that doesn't parse. TLS comes from
        /// "EmailTLS"; when that doesn't parse, TLS is on only for port 587. For example, EmailPort
        /// "587" with no EmailTLS gives TLS on. Credentials are always set from the user-name and
        /// password settings.
        /// </summary>
        static SmtpClient SetupMailClient()
        {
            string server = Config.GetSettingValue("SMTPServer");
            if (string.IsNullOrEmpty(server))
            {
                server = DefaultEmailServer;
            }

            string user = Config.GetSettingValue("EmailUserName");
            string domain = Config.GetSettingValue("EmailDomain");
            string password = Config.GetSettingValue("EmailPassword");

            int port;
            if (!Int32.TryParse(Config.GetSettingValue("EmailPort"), out port))
            {
                port = DefaultPort;
            }
            
            bool ssl;
            if (!Boolean.TryParse(Config.GetSettingValue("EmailTLS"), out ssl))
            { 
                ssl = (port == DefaultSSLPort);
            }

            SmtpClient mailClient = new SmtpClient(server, port);
            mailClient.EnableSsl = ssl; 
            mailClient.UseDefaultCredentials = false;

            mailClient.Credentials = new NetworkCredential(user, password);
            return mailClient;   
        }

		/// <summary>
		/// Starts from the configured client and then overrides it. The host is the argument when
		/// given, otherwise the "SMTPServer" setting. Credentials come from the arguments if either
		/// one is non-empty, otherwise from the settings.
		/// </summary>
		static SmtpClient SetupMailClient( string _smtpServer, int _smptPort, string _smtpUser, string _smtpPassword, bool _enableSSL) 
		{
			SmtpClient mailClient = SetupMailClient();
			mailClient.UseDefaultCredentials = false;

			if ( !string.IsNullOrEmpty( _smtpServer ) ) 
			{
				mailClient.Host = _smtpServer;
			}
			else 
			{
				mailClient.Host = Config.GetSettingValue( "SMTPServer" );
			}

			if ( !string.IsNullOrEmpty( _smtpUser ) || !string.IsNullOrEmpty( _smtpPassword ) ) 
			{
				mailClient.Credentials = new NetworkCredential(_smtpUser, _smtpPassword);
			}
			else 
			{
				string user = Config.GetSettingValue("EmailUserName");
				string password = Config.GetSettingValue("EmailPassword");

				mailClient.Credentials = new NetworkCredential(user, password);
			}

			int port = _smptPort;
			
			// The argument is only the default for the setting, so a parsable "EmailPort" wins.
			// For example, `_smptPort` 2525 with EmailPort "587" gives 587.
			if ( !int.TryParse( Config.GetSettingValue( "EmailPort", port.ToString() ), out port ) )
			{
				port = _smptPort;
			}
			
			bool enableSSL = _enableSSL;
			
			if ( !bool.TryParse( Config.GetSettingValue( "EmailTLS", _enableSSL.ToString() ), out enableSSL ) ) 
			{
				enableSSL = _enableSSL ;
			}

			// TLS is forced on for ports 587 and 465 whatever the flag says.
			mailClient.EnableSsl = enableSSL || port == DefaultSSLPort || port == 465;
			mailClient.Port = port;

			return mailClient;
		}
    }
}
