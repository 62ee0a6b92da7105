using System;
using System.IO;

namespace Ralvelia.Host
{
	public static class Program
	{
		/// <summary>
		/// host [SCRIPT]: plays the touch script in the file named, or from standard input.
		/// </summary>
		public static void Main(string[] args)
		{
			Scene scene = new Scene(Directory.GetCurrentDirectory());
			using (TextReader script = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
			{
				scene.Run(script);
			}
		}
	}
}
