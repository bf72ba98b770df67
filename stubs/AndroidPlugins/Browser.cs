// Stand-in for the Java social-link plugin: no browser is opened; it prints the URL that it opens.
using System;

namespace arkeeper.valdebex.unityFacebook {
	public class MainFacebook {
		public MainFacebook(string url) {
			Console.WriteLine("browser opens " + url);
		}
	}
}
