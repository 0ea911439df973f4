using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;

namespace Xamarin.Components
{

	/// <summary>
	/// Builds and sends multipart/form-data POSTs that carry the saved login cookies.
	/// </summary>
	static class FormUpload
	{
		private static readonly Encoding encoding = Encoding.UTF8;
		public static HttpWebResponse MultipartFormDataPost (string postUrl, string userAgent, Dictionary<string, object> postParameters)
		{
			// A fresh GUID keeps the boundary from matching bytes inside the uploaded package.
			string formDataBoundary = string.Format ("----------{0:N}", Guid.NewGuid ());
			string contentType = "multipart/form-data; boundary=" + formDataBoundary;

			byte[] formData = GetMultipartFormData (postParameters, formDataBoundary);

			return PostForm (postUrl, userAgent, contentType, formData);
		}

		private static HttpWebResponse PostForm (string postUrl, string userAgent, string contentType, byte[] formData)
		{
			var request = WebRequest.Create (postUrl) as HttpWebRequest;

			if (request == null) {
				throw new NullReferenceException ("Request is not an HTTP request.");
			}

			request.Method = "POST";
			request.ContentType = contentType;
			request.UserAgent = userAgent;
			// The cookie jar holds the login cookie, so the server only accepts these requests
			// after a login.
			request.CookieContainer = Utility.GetCookieJar ();
			// ContentLength is set up front because the whole body is already in memory.
			request.ContentLength = formData.Length;

			// Send the form data to the request.
			using (Stream requestStream = request.GetRequestStream ()) {
				requestStream.Write (formData, 0, formData.Length);
				requestStream.Close ();
			}

			return request.GetResponse () as HttpWebResponse;
		}

		private static byte[] GetMultipartFormData (Dictionary<string, object> postParameters, string boundary)
		{
			Stream formDataStream = new MemoryStream ();
			// Parts are separated by CRLF before each boundary line except the first, so the body
			// never starts with a blank line.
			bool needsCRLF = false;

			foreach (var param in postParameters) {
				// Add a CRLF to allow multiple parameters to be added.
				// Skip it on the first parameter, add it to subsequent parameters.
				if (needsCRLF)
					formDataStream.Write (encoding.GetBytes ("\r\n"), 0, encoding.GetByteCount ("\r\n"));

				needsCRLF = true;

				if (param.Value is FileParameter) {
					FileParameter fileToUpload = (FileParameter)param.Value;

					// Add just the first part of this param, since we will write the file data directly to the Stream
					string header = string.Format ("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\";\r\nContent-Type: {3}\r\n\r\n", boundary, param.Key, fileToUpload.FileName ?? param.Key, fileToUpload.ContentType ?? "application/octet-stream");

					formDataStream.Write (encoding.GetBytes (header), 0, encoding.GetByteCount (header));

					// Write the file data directly to the Stream, rather than serializing it to a string.
					formDataStream.Write (fileToUpload.File, 0, fileToUpload.File.Length);
				} else {
					// Non-file values are written with their ToString form, so a bool becomes
					// "True" or "False".
					string postData = string.Format ("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
					                                 boundary,
					                                 param.Key,
					                                 param.Value);
					formDataStream.Write (encoding.GetBytes (postData), 0, encoding.GetByteCount (postData));
				}
			}

			// Add the end of the request.  Start with a newline
			string footer = "\r\n--" + boundary + "--\r\n";
			formDataStream.Write (encoding.GetBytes (footer), 0, encoding.GetByteCount (footer));

			// Dump the Stream into a byte[]
			formDataStream.Position = 0;
			byte[] formData = new byte[formDataStream.Length];
			// A MemoryStream read of this length returns every byte in one call.
			formDataStream.Read (formData, 0, formData.Length);
			formDataStream.Close ();

			return formData;
		}

		public class FileParameter
		{
			public byte[] File { get; set; }
			public string FileName { get; set; }
			public string ContentType { get; set; }
		}
	}
}
