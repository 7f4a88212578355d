/*
 * Command-line example that either downloads a URL and prints its body decoded with the named
 * encoding, or encrypts a text with the given IV and key, prints the ciphertext as Base64 and then
 * prints the decrypted text.
 */
using System;
using System.Text;
using TelvaNia;
using TelvaNia.Net;

namespace Example
{
    /// <summary>
    /// 使用例: get URL ENCODING / crypt IV KEY TEXT
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            // The get command needs exactly a URL and an encoding name, and any other argument
            // count falls through to usage.
            if (args.Length == 3 && args[0] == "get")
            {
                try
                {
                    Console.WriteLine(new HttpClient().Get(args[1], args[2]));
                }
                catch (CommException e)
                {
                    Console.WriteLine(e.Message);
                    return 1;
                }
                return 0;
            }
            if (args.Length == 4 && args[0] == "crypt")
            {
                CryptModule crypt = new CryptModule();
                crypt.Initialize(args[1], args[2]);
                // Encryption and decryption both go through this one initialized instance.
                byte[] cipher = crypt.EncryptAES(Encoding.UTF8.GetBytes(args[3]));
                Console.WriteLine(Convert.ToBase64String(cipher));
                // DecryptAES はゼロ埋めを残すため、ここで取り除く
                Console.WriteLine(Encoding.UTF8.GetString(crypt.DecryptAES(cipher)).TrimEnd('\0'));
                return 0;
            }
            Console.WriteLine("usage: get URL ENCODING | crypt IV KEY TEXT");
            // Exit code 2 marks bad arguments, apart from 1 for a failed request.
            return 2;
        }
    }
}
