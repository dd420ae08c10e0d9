/*
 * Collects message and SMTP settings in plain properties and sends them in one Send call. Send
 * builds a MailMessage, attaches files read fully into memory and hands the message to an
 * SmtpClient, either synchronously or asynchronously. One local flag decides who disposes the
 * message, the client and the attachment streams. After a synchronous send or a failure, Send
 * releases them itself; a started asynchronous send leaves the message and client to a completion
 * handler. Send also rewrites the display name and recipient fields in place.
 */
using System;
using System.Net.Mail;
using System.IO;
using System.Collections.Generic;
using System.IO.Compression;



namespace Obdalia.Int.Pub.Utils
{
    // Class to hold e-mail information and abstract the SMTP stuff.
    public class TcEmail
    {
        private string _sMailFrom;
        private string _sMailFromDisplay;
        private string _sMailTo;
        private string _sMailCc;
        private string _sMailBcc;
        private string _sMailSubject;
        private string _sMailBody;

        private string _sSMTPServer;
        private int _iSMTPPort;
        private string _sSMTPUsername;
        private string _sSMTPPassword;
        private bool _bSMTPSSL;
        /// <summary>
        /// These are file paths; the files are read when Send runs, not when the paths are added.
        /// </summary>
        private List<string> _Attachments;
        private bool _bSendAsync;
        /// <summary>
        /// Memory streams behind the attachments, kept so they can be disposed after a synchronous
        /// send.
        /// </summary>
        private List<MemoryStream> _liDataStreams;

        public TcEmail()
        {
            _Attachments = new List<string>();

            _sMailFrom = "";
            _sMailFromDisplay = "";
            _sMailTo = "";
            _sMailCc = "";
            _sMailBcc = "";
            _sMailSubject = "";
            _sMailBody = "";
            // The defaults are localhost on port 25, no SSL, synchronous sending and empty
            // credentials.
            _sSMTPServer = "localhost";
            _iSMTPPort = 25;
            _sSMTPUsername = "";
            _sSMTPPassword = "";
            _bSMTPSSL = false;
            _bSendAsync = false;
            _liDataStreams = new List<MemoryStream>();
        }

        // Person the message is FROM.
        public string MailFrom
        {
            get { return _sMailFrom; }
            set { _sMailFrom = value; }
        }

        public string MailFromDisplay
        {
            get { return _sMailFromDisplay; }
            set { _sMailFromDisplay = value; }
        }

        // Person(s) the message is TO.
        public string MailTo
        {
            get { return _sMailTo; }
            set { _sMailTo = value; }
        }

        // Person(s) the message is CC'ed to.
        public string MailCc
        {
            get { return _sMailCc; }
            set { _sMailCc = value; }
        }

        // Person(s) the message is BCC'ed to.
        public string MailBcc
        {
            get { return _sMailBcc; }
            set { _sMailBcc = value; }
        }

        // E-mail Subject line.
        public string MailSubject
        {
            get { return _sMailSubject; }
            set { _sMailSubject = value; }
        }

        // E-mail Body.
        public string MailBody
        {
            get { return _sMailBody; }
            set { _sMailBody = value; }
        }

        // SMTP (sendmail utility, usually) e-mail server address.
        public string SMTPServer
        {
            get { return _sSMTPServer; }
            set { _sSMTPServer = value; }
        }

        // Port the SMTP utility (usually) listens on.
        public int SMTPPort
        {
            get { return _iSMTPPort; }
            set { _iSMTPPort = value; }
        }

        // Username for when the SMTP server requires SMTP authentication.
        public string SMTPUsername
        {
            get { return _sSMTPUsername; }
            set { _sSMTPUsername = value; }
        }

        // Password for when the SMTP server requires SMTP authentication.
        public string SMTPPassword
        {
            get { return _sSMTPPassword; }
            set { _sSMTPPassword = value; }
        }

        // Should we use SSL?
        public bool SMTPSSL
        {
            get { return _bSMTPSSL; }
            set { _bSMTPSSL = value; }
        }

        // List of attachment paths
        public List<string> Attachments
        {
            get { return _Attachments; }
            set { _Attachments = value; }
        }

        // Asynchronous Flag
        public bool SendAsync
        {
            get { return _bSendAsync; }
            set { _bSendAsync = value; }
        }

        // Actually sends the e-mail.
        public void Send()
        {

            // Create the MailMessage.
            MailMessage mail = new MailMessage();
            bool bAsyncPending = false;
            try
            {
                // An empty display name falls back to the address itself, and the field keeps that
                // value for later sends.
                if (_sMailFromDisplay == "")
                    _sMailFromDisplay = _sMailFrom;
                MailAddress mailFrom = new MailAddress(_sMailFrom, _sMailFromDisplay);
                mail.From = mailFrom;
                // Semicolon-separated lists are turned into the comma-separated form that
                // MailAddressCollection.Add parses, e.g. "one;two" becomes "one,two". The fields
                // keep the converted text.
                _sMailTo = _sMailTo.Replace(";", ",");
                _sMailCc = _sMailCc.Replace(";", ",");
                _sMailBcc = _sMailBcc.Replace(";", ",");
                try
                {
                    // Empty lists are skipped, since adding an empty string to an address
                    // collection throws.
                    if (_sMailTo != "") mail.To.Add(_sMailTo);
                    if (_sMailCc != "") mail.CC.Add(_sMailCc);
                    if (_sMailBcc != "") mail.Bcc.Add(_sMailBcc);
                    mail.Subject = _sMailSubject;
                    mail.Body = _sMailBody;

                    // The body is marked as HTML only when Utils.IsTMSilverlight returns true;
                    // otherwise it goes as plain text.
                    if (Utils.IsTMSilverlight())
                    {
                        mail.IsBodyHtml = true;                        
                    }
                    else 
                    {
                        mail.IsBodyHtml = false;
                    }

                    // Loop through the attachment paths and add them.
                    if (_Attachments.Count > 0)
                    {
                        // Each file is read in full, so a missing or unreadable path throws here
                        // before any connection is made. The outer finally still disposes the
                        // message.
                        foreach (string sPath in _Attachments)
                        {
                            //create memory stream for attachments
                            byte[] data = File.ReadAllBytes(sPath);
                            MemoryStream liDataStream = new MemoryStream(data);

                            Attachment sMailAttachment = new Attachment(liDataStream, Path.GetFileName(sPath));
                            mail.Attachments.Add(sMailAttachment);
                            _liDataStreams.Add(liDataStream);
                        }
                    }

                    SmtpClient smtp = new SmtpClient(_sSMTPServer, _iSMTPPort);
                    try
                    {
                        // Credentials are assigned even when the username and password are empty.
                        smtp.Credentials = new System.Net.NetworkCredential(_sSMTPUsername, _sSMTPPassword);
                        smtp.EnableSsl = _bSMTPSSL;
                        // In async mode the client and the message are disposed once the send
                        // completes.
                        if (_bSendAsync)
                        {
                            // The handler captures mail and smtp and disposes both when the send
                            // finishes. Setting the flag stops the finally blocks from disposing
                            // them while the send is still running.
                            smtp.SendCompleted += (sender, e) => { mail.Dispose(); smtp.Dispose(); };
                            smtp.SendAsync(mail, "");
                            bAsyncPending = true;
                        }
                        else
                            smtp.Send(mail);
                    }
                    finally
                    {
                        // Runs on the synchronous path, or when an exception came before SendAsync
                        // started, and releases the client.
                        if (!bAsyncPending)
                            smtp.Dispose();
                    }

                    if (!bAsyncPending)
                    {
                        // The streams are disposed here only after a synchronous send; after an
                        // asynchronous start they are left alone.
                        foreach (MemoryStream data in _liDataStreams)
                        {
                            data.Dispose();
                        }
                    }
                }
                catch
                {
                    // Rethrows the original exception unchanged.
                    throw;
                }
            }
            finally
            {
                // Also runs when building the message fails, so the MailMessage is disposed on
                // every path except a started asynchronous send.
                if (!bAsyncPending)
                    mail.Dispose();
            }
        }
    }
}
