/*
 * Shows and hides a bug-report overlay and mails the typed text, with a fixed subject, to a fixed
 * help-desk address.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Net.Mail;

public class BugReporter : MonoBehaviour 
{
	[SerializeField]
	private GameObject m_BugReportOverlay;

	[SerializeField]
	private InputField m_Input;

	// The mail server the report goes through.
	[SerializeField]
	private string m_MailHost = "smtp.cogeco.ca";

	[SerializeField]
	private int m_MailPort = 25;

    private MailAddress m_ToMail = new MailAddress("helpdesk@studio.example", "Help Desk");
    private MailAddress m_FromMail = new MailAddress("helpdesk@studio.example", "Crash Reporter");

	public void SendReport()
	{
		MailMessage mail = new MailMessage(m_FromMail, m_ToMail);

        mail.Subject = "Owie Owei Bug Report";
        mail.Body = m_Input.text;

		using SmtpClient smtpServer = new SmtpClient(m_MailHost, m_MailPort);

		// Send waits for the server, and if it throws, the text is not cleared and the overlay
		// stays open.
		smtpServer.Send(mail);

		m_Input.text = string.Empty;

        ToggleReportArea();
	}

	public void ToggleReportArea()
	{
		m_BugReportOverlay.SetActive(!m_BugReportOverlay.activeSelf);
	}
}
