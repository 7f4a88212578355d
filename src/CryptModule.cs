/*
 * Derives a 16-byte AES key and IV from two strings and uses them for 128-bit CBC encryption and
 * decryption of byte arrays. Initialize must run first, since EncryptAES and DecryptAES read the
 * arrays it fills and build a fresh cipher on each call.
 */
using System.Text;
using System.Security.Cryptography;

namespace TelvaNia
{
    /// <summary>
    /// データ暗号・複合化クラス
    /// </summary>
	public class CryptModule
	{
        #region 変数宣言
        /// <summary>暗号化キー</summary>
        private byte[] bytesKey = new byte[16];
        /// <summary>初期化ベクトル</summary>
        private byte[] bytesIV = new byte[16];
        /// <summary>暗号化キー長</summary>
        private int AESKeySize = 128;
        #endregion

        #region 初期化

        /// <summary>
        ///  初期化
        /// </summary>
        /// <param name="InputVector">初期化ベクトル</param>
        /// <param name="CryptKey">暗号キー</param>
        public void Initialize(string InputVector, string CryptKey)
		{
            // 入力値の妥当性チェック
            if (CryptKey.Length == 0)
            {
                // Empty strings get fixed defaults, so the modulo below never divides by zero.
                CryptKey = "password";
            }
            if (InputVector.Length == 0)
            {
                InputVector = "inputvector";
            }

            // キーと初期化ベクトルをを暗号化アルゴリズムのフォーマットに,合致するかサイズを調整します
            byte[] bytesCryptKey = Encoding.UTF8.GetBytes(CryptKey);
			// UTF-8 byte counts decide how much of each string is used; bytes past the sixteenth
			// are dropped.
			byte[] bytesVector = Encoding.UTF8.GetBytes(InputVector);
			for( int i=0;i<this.AESKeySize/8;i++ ) {
				if( i< bytesCryptKey.Length ) {
					this.bytesKey[i] = bytesCryptKey[i];
				}
				else {
					// Short keys repeat: "password" is 8 bytes, so index 8 copies bytesKey[0] and
					// the key is the text twice.
					this.bytesKey[i] = this.bytesKey[i % bytesCryptKey.Length];
				}
			}
			for( int i=0;i<this.AESKeySize/8;i++ ) {
				if( i< bytesVector.Length ) {
					this.bytesIV[i] = bytesVector[i];
				}
				else {
					// With "inputvector" (11 bytes), index 11 takes byte 0 and index 15 takes byte
					// 4.
					this.bytesIV[i] = bytesVector[i % bytesVector.Length];
				}
			}
		}

        /// <summary>
        ///  暗号化
        /// </summary>
        /// <param name="src">データ配列</param>
        /// <returns>暗号化データ配列</returns>
		public byte[] EncryptAES(byte[] src)
		{
			using( AesCryptoServiceProvider CSP = new AesCryptoServiceProvider() ) {
				CSP.BlockSize = 128;
				CSP.KeySize = this.AESKeySize;
				CSP.Mode = CipherMode.CBC;
				// Zero padding extends the output to a multiple of 16 bytes; aligned input gets no
				// extra block.
				CSP.Padding = PaddingMode.Zeros;
				CSP.IV = this.bytesIV;
				CSP.Key = this.bytesKey;
				using( var trans = CSP.CreateEncryptor() ) {
					return trans.TransformFinalBlock( src, 0, src.Length );
				}
			}
		}

        /// <summary>
        ///   複合化
        /// </summary>
        /// <param name="src">データ配列</param>
        /// <returns>複合化データ配列</returns>
		public byte[] DecryptAES(byte[] src)
		{
			using( AesCryptoServiceProvider CSP = new AesCryptoServiceProvider() ) {
				CSP.BlockSize = 128;
				CSP.KeySize = this.AESKeySize;
				CSP.Mode = CipherMode.CBC;
				// Padding is not stripped here, so the result keeps trailing zero bytes added by
				// EncryptAES.
				CSP.Padding = PaddingMode.Zeros;
				CSP.IV = this.bytesIV;
				CSP.Key = this.bytesKey;
				using( var trans = CSP.CreateDecryptor() ) {
					return trans.TransformFinalBlock(src, 0, src.Length);
				}
			}
		}

        #endregion
	}
}
