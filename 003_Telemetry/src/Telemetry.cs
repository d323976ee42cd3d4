/*
 * Posts a UTF-8 form-encoded string over HTTP, first to the internal endpoint and, if that attempt
 * returns nonzero, to the external one, then reports the outcome as an integer code.
 * TransmitMessage maps WebException to 2 and any other SystemException to 3, so SendTelemetry's
 * own catch sets 1 only for exceptions that escape those handlers.
 */
using System;
using System.Net;
using System.Text;
using System.IO;


namespace Telemetry
{
	public class Telemetry
	{
		private const string INTERNAL_TELEMETRY_URL = "http://stats.internal.example/betelemetry/stats.php?";
		private const string EXTERNAL_TELEMETRY_URL = "http://stats.external.example/n/p?"; 
		private const int RETURN_SUCCESS = 0;
		private const int RETURN_TRANSMIT_EXCEPTION = 1;
		private const int RETURN_WEB_EXCEPTION = 2;
		private const int RETURN_SYSTEM_EXCEPTION = 3;
		public static void SendTelemetry(string strTelemetryData, out int retval)
		{
			retval = RETURN_SUCCESS;
			try
			{
				retval = TransmitMessage(INTERNAL_TELEMETRY_URL, strTelemetryData);
				if (retval != RETURN_SUCCESS)
				{
					// The external result overwrites the internal one, so the caller sees only the
					// last attempt's code.
					retval = TransmitMessage(EXTERNAL_TELEMETRY_URL, strTelemetryData);
				}
			}
			catch (Exception)
			{
				retval = RETURN_TRANSMIT_EXCEPTION;
			}
		}//SendTelemetry

		private static int TransmitMessage(string webAddress, string telemetryData)
		{
			int result = RETURN_SUCCESS;
			try
			{
				//setup the object that is going to send an HTTP Post message containing our data.
				WebRequest telemetryMessageSender = WebRequest.Create(webAddress);

				//allocate a stream to hold the data that we want to send.
				Stream requestStream = null;

				//convert the data into a array of Bytes using UTF-8 format.
				byte[] telemetryMessageRawBuffer = Encoding.UTF8.GetBytes(telemetryData);

				//setup the HTTP Post object
				telemetryMessageSender.Method = "POST";
				// ContentLength counts encoded bytes, not characters; "é" alone gives a length of
				// 2.
				telemetryMessageSender.ContentLength = telemetryMessageRawBuffer.Length;
				telemetryMessageSender.ContentType = "application/x-www-form-urlencoded";

				try
				{
					requestStream = telemetryMessageSender.GetRequestStream();
					requestStream.Write(telemetryMessageRawBuffer, 0, telemetryMessageRawBuffer.Length);

					WebResponse response = telemetryMessageSender.GetResponse();
					Stream dataStream = null;
					try
					{
						dataStream = response.GetResponseStream();
						using (StreamReader reader = new StreamReader(dataStream))
						{
							// Clearing dataStream hands ownership to the reader, whose disposal
							// closes it, so the finally block disposes the stream only if the
							// StreamReader constructor threw.
							dataStream = null;
							// The body is read and discarded; only whether the exchange completes
							// matters.
							reader.ReadToEnd();
						}
					}
					finally
					{
						if (dataStream != null)
						{
							dataStream.Dispose();
							dataStream = null;
						}
					}
					response.Close();
				}
				finally
				{
					if (requestStream != null)
					{
						requestStream.Dispose();
						requestStream = null;
					}
				}
			}
			catch (WebException)
			{
				result = RETURN_WEB_EXCEPTION;
			}
			catch (SystemException)
			{
				result = RETURN_SYSTEM_EXCEPTION;
			}
			// Stays 0 only when the request and the response read both finished without a caught
			// exception.
			return result;
		}//TransmitMessage

	}//Class
}//Namespace
