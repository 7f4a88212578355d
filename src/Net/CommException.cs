/*
 * Carries only a message; HttpClient.Get rethrows any request failure as this type.
 */
using System;
using System.Net.Sockets;

namespace TelvaNia.Net
{
    /// <summary>
	/// 通信例外エラー
	/// </summary>
    [Serializable()]
	public class CommException : Exception{
		public CommException( string message ) : base(message) {}
    }
}
