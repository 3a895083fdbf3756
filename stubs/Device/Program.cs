// The phone that runs the app, a stand-in for an Android device: sets up its data folder, starts the app at its
// launcher on the Android stand-in, then reads one command a line from standard input and prints the screen after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Runtime;

namespace Device
{
	static class Program
	{
		const string Help = "commands: tap ID | type ID TEXT | done ID | pick ID N | swipe ID N | back | wait MS | dialog positive|negative|neutral"
			+ " | push COUNT TITLE;TITLE... | notification ID | action ID N | gps LAT LON | drag LAT LON ZOOM | screen | quit   (ID: id name, ID[n] for the n-th)";

		static int Main(string[] args)
		{
			string data = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "phone-data");
			Directory.CreateDirectory(data);
			var host = AndroidHost.Launch(AppContext.BaseDirectory, data);
			host.Pump(500);
			Print(host);
			Console.WriteLine(Help);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				if (words[0] == "quit")
					break;
				try
				{
					Run(host, words, line.Trim());
				}
				catch (Exception e)
				{
					Console.WriteLine("error: " + e.Message);
				}
				Print(host);
			}
			host.Kill();
			return 0;
		}

		static void Run(AndroidHost host, string[] words, string line)
		{
			string rest = words.Length > 2 ? line.Substring(line.IndexOf(words[1], words[0].Length, StringComparison.Ordinal) + words[1].Length).Trim() : "";
			switch (words[0])
			{
				case "tap": host.Tap(words[1]); break;
				case "type": host.TypeText(words[1], rest); break;
				case "done": host.PressDone(words[1]); break;
				case "pick": host.PickItem(words[1], int.Parse(words[2])); break;
				case "swipe": host.Swipe(words[1], int.Parse(words[2])); break;
				case "back": host.Back(); break;
				case "wait": host.Pump(int.Parse(words[1])); break;
				case "dialog": host.PressDialogButton(words[1] == "positive" ? DialogButtonType.Positive : words[1] == "negative" ? DialogButtonType.Negative : DialogButtonType.Neutral); break;
				case "push": host.DeliverPush(int.Parse(words[1]), rest.Split(';').Select(t => t.Trim()).Where(t => t.Length > 0).ToArray()); break;
				case "notification": host.TapNotification(int.Parse(words[1])); break;
				case "action": host.TapNotificationAction(int.Parse(words[1]), int.Parse(words[2])); break;
				case "gps": host.SetGps(Number(words[1]), Number(words[2])); break;
				case "drag": host.DragMap(Number(words[1]), Number(words[2]), (float)Number(words[3])); break;
				case "screen": break;
				default: Console.WriteLine(Help); break;
			}
		}

		static double Number(string s)
		{
			return double.Parse(s, CultureInfo.InvariantCulture);
		}

		static void Print(AndroidHost host)
		{
			host.Pump();
			Console.WriteLine("=== screen ===");
			Console.Write(AndroidHost.Current == host ? host.Screen() : "[app closed]\n");
			Console.WriteLine("=== end ===");
		}
	}
}
