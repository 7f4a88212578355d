using System;
using System.Text;
using System.Net;
using System.IO;

namespace TelvaNia.Net
{
    /// <summary>
    /// HTTPクライアントクラス
    /// </summary>
    public class HttpClient
    {
        /// <summary>
        /// Http Get通信(指定文字コードで返信)
        /// </summary>
        /// <param name="URL">URL</param>
        /// <param name="GetEncode">Get文字コード(Shift_JIS or EUC-JP or UTF-8) </param>
        /// <returns>取込データ</returns>
		public string Get(string URL, string GetEncode)
        {
			string result = "";

			try{
				WebRequest req = WebRequest.Create( URL );
				using( WebResponse res = req.GetResponse() ) {
					Stream st = res.GetResponseStream();

					if( st!=null ){
						StreamReader sr = new StreamReader( st, Encoding.GetEncoding( GetEncode ) );
						result = sr.ReadToEnd();
						st.Close();
					}
					return result;
				}
			}
			catch( Exception e ){
				throw new CommException( e.Message );
			}
		}
    }
}
