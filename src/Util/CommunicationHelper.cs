/*
 * HTTP exchange with the score server. PrepareRequest builds a POST request to
 * Constants.CommunicatorUrl; it carries the operation code and game type in headers and uses the
 * configured proxy if one is set. The caller writes the body. HandleResponse then reads a leading
 * integer error code. Code 0 hands the rest of the stream to the given handler. Any other code
 * reads the remaining bytes as UTF-8 text and throws it as an Exception. WebExceptions become
 * Exceptions with resource messages.
 */
using System;
using System.Text;
using System.IO;
using System.Net;

namespace Yamb.Util
{
    public class CommunicationHelper
    {
        public static HttpWebRequest PrepareRequest(int op, string gameType)
        {
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(Constants.CommunicatorUrl);
            // 20000 ms, so a silent server makes GetResponse fail after 20 seconds with a Timeout
            // status.
            request.Timeout = 20000;

            // The server learns the operation from X-op, one of the OP_* values such as 1 for
            // credential checks, and the game type from X-gt.
            request.Headers.Add("X-op", op.ToString());
            request.Headers.Add("X-gt", gameType);

            if (Constants.PROXY_ADDRESS != null)
            {
                request.Proxy = new WebProxy(Constants.PROXY_ADDRESS, Constants.PROXY_PORT);
            }

            request.Method = "POST";
            // The body the caller writes is kept in memory until the request is sent.
            request.AllowWriteStreamBuffering = true;
            return request;
        }

        public static void HandleResponse(HttpWebRequest request, IResponseHandlable responseHandler)
        {
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    string errorMessage = null;
                    int errorCode = 0;
                    // A status other than OK that does not raise a WebException falls through
                    // without calling the handler and without an error.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        Stream responseStream = response.GetResponseStream();
                        errorCode = FileHelper.ReadInt(responseStream);
                        if (errorCode == 0)
                        {
                            // The handler reads from the same stream, now positioned just after
                            // the error code.
                            responseHandler.HandleResponse(responseStream);
                        }
                        else
                        {
                            using (BinaryReader reader = new BinaryReader(responseStream, Encoding.UTF8))
                            {

                                StringBuilder myStringBuilder = new StringBuilder();


                                byte[] buffer = new byte[1024];
                                // A character split between two reads is kept by the decoder until its rest comes.
                                Decoder decoder = Encoding.UTF8.GetDecoder();
                                char[] chars = new char[buffer.Length];
                                int nBytesRead = 0;
                                do
                                {
                                    // Reads until Read returns 0; that final empty read appends
                                    // nothing.
                                    nBytesRead = reader.Read(buffer, 0, buffer.Length);
                                    myStringBuilder.Append(chars, 0, decoder.GetChars(buffer, 0, nBytesRead, chars, 0));
                                } while (nBytesRead > 0);
                                errorMessage = myStringBuilder.ToString();
                            }

                            if (errorMessage != null)
                            {
                                // This Exception is not a WebException, so the catch below lets it
                                // through and the server's text reaches the caller unchanged.
                                throw (new Exception(errorMessage));
                            }
                            else
                            {
                                throw (new Exception(Properties.Resources.Error_ExceptionOccurred));
                            }
                        }

                    }
                }
            }
            catch (WebException e)
            {
                // Network failures and error HTTP statuses arrive as WebException; a timeout gets
                // its own message, and every other cause gets one general message.
                if (e.Status == WebExceptionStatus.Timeout)
                {
                    throw (new Exception(Properties.Resources.Error_WebOperationTimedOut));
                }
                else
                {
                    throw (new Exception(Properties.Resources.Error_WebResponseWrong));
                }
            }
        }
    }
}
