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
            request.Timeout = 20000;

            request.Headers.Add("X-op", op.ToString());
            request.Headers.Add("X-gt", gameType);

            if (Constants.PROXY_ADDRESS != null)
            {
                request.Proxy = new WebProxy(Constants.PROXY_ADDRESS, Constants.PROXY_PORT);
            }

            request.Method = "POST";
            request.AllowWriteStreamBuffering = true;
            return request;
        }

        public static void HandleResponse(HttpWebRequest request, IResponseHandlable responseHandler)
        {
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    string responseFetchException = null;
                    int errorCode = 0;
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        Stream responseStream = response.GetResponseStream();
                        errorCode = FileHelper.ReadInt(responseStream);
                        if (errorCode == 0)
                        {
                            responseHandler.HandleResponse(responseStream);
                        }
                        else
                        {
                            using (BinaryReader reader = new BinaryReader(responseStream, Encoding.UTF8))
                            {

                                StringBuilder myStringBuilder = new StringBuilder();


                                byte[] buffer = new byte[1024];
                                int nBytesRead = 0;
                                do
                                {
                                    nBytesRead = nBytesRead = reader.Read(buffer, 0, buffer.Length);
                                    myStringBuilder.Append(Encoding.UTF8.GetString(buffer, 0, nBytesRead));
                                } while (nBytesRead > 0 && nBytesRead == buffer.Length);
                                responseFetchException = myStringBuilder.ToString();
                            }

                            if (responseFetchException != null)
                            {
                                throw (new Exception(responseFetchException));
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
