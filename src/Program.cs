/*
 * Downloads the resource at the URL in the second command-line argument and writes its bytes to
 * the path in the first, printing "Success" or the error message.
 */
using System;
using System.Net.Http;
using System.IO;
using System.Threading.Tasks;

namespace HttpClient
{
    static class Program
    {
        static void Main(string[] args)
        {
            // GetResult rethrows the argument exceptions unwrapped, ending the run.
            MainAsync(args).GetAwaiter().GetResult();
        }

        static async Task MainAsync(string[] args)
        {
            if (args.Length == 0)
            {
                throw new ArgumentException("Value cannot be an empty collection.", nameof(args));
            }
            // With one argument, the empty check passes and this reports the missing URL.
            if (args.Length < 2)
            {
                throw new ArgumentException("Expected a file path and a URL.", nameof(args));
            }
            var filePath = args[0];
            var url = args[1];

            using System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
            try
            {
                // Get file
                var file = await client.GetByteArrayAsync(url);

                // Write file
                await File.WriteAllBytesAsync(filePath, file);

                // Finish
                Console.WriteLine("Success");
            }
            catch (Exception err)
            {
                // Download and write failures are only printed, so the run ends normally.
                Console.WriteLine("Error: " + err.Message);
            }
        }
    }
}
