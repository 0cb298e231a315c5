/*
 * Sends a caller-supplied JSON byte payload by HTTP POST to an endpoint URL read from the
 * application's XML settings, and returns the response body as text. Errors while writing the
 * request or reading the response are logged and replaced by the fixed text "Fault occurred", so
 * callers test the returned string instead of catching exceptions.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using BELLETIA.Dojo.Base.Xml;


namespace BELLETIA.Dojo.Base.AI
{
    public class AIHelper
    {
        /// <summary>
        /// Post数据到AI服务端获取返回数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string PostAIDiagnosis(byte[] postData)
        {
            AppInfoXml appInfo = new AppInfoXml();
            string strHttp = appInfo.GetNodeText("AI", "AIServerPost");   //Get from config Xml
            // Only a URL beginning with lowercase "https" takes this branch; the setting is
            // process-wide, so it also applies to every later connection.
            if (strHttp.StartsWith("https"))
            {
                // 设置使用TLS 1.2协议进行连接
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strHttp);
            request.Method = "POST";
            // The value is in milliseconds, so sending and waiting for the response may each take
            // up to 100 seconds.
            request.Timeout = 100000;
            request.ContentType = "application/json;charset=UTF-8";
            try
            {
                // A null postData throws here and is caught by the general handler below, which
                // returns the failure text.
                request.ContentLength = postData.Length;
                request.GetRequestStream().Write(postData, 0, postData.Length);
                Stream stream = ((HttpWebResponse)request.GetResponse()).GetResponseStream();
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                string strResult = reader.ReadToEnd();
                reader.Close();
                stream.Close();
                // A body that contains the failure marker skips the success trace but is still
                // returned unchanged.
                if (!strResult.Contains("Fault occurred"))
                {
                    LogCtrl.WriteTrace(EnumLogMessageKind.Trace, null, strResult, "Response from AI was got OK!");
                }
                return strResult;
            }
            catch (WebException ex)
            {
                // WebException covers timeouts, connection errors and non-success HTTP statuses
                // raised by GetResponse.
                LogCtrl.WriteTrace(EnumLogMessageKind.Trace, null, ex.Message, ex.StackTrace);
                return "Fault occurred";
            }
            catch (Exception ex)
            {
                LogCtrl.WriteTrace(EnumLogMessageKind.Trace, null, ex.Message, ex.StackTrace);
                return "Fault occurred";
            }
        }
    }
}
