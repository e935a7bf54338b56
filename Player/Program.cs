// The Player: starts the game and runs frames at 30 a second, reading typed lines from standard
// input in place of the touch screen and the phone's keys.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;

namespace Player
{
	public static class Program
	{
		const string Usage = "commands: click NAME [N] | back | screen | wait SECONDS | quit";

		public static int Main(string[] args)
		{
			string server = null, udid = null;
			bool editor = false;
			System.Collections.Generic.List<string> settings = new System.Collections.Generic.List<string>();
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--server" && i + 1 < args.Length) server = args[++i];
				else if (args[i] == "--editor") editor = true;
				else if (args[i] == "--udid" && i + 1 < args.Length) udid = args[++i];
				else if (args[i] == "--set" && i + 1 < args.Length) settings.Add(args[++i]);
				else { Console.WriteLine("usage: Player [--server URL] [--editor [--udid N]] [--set SETTING=VALUE ...]"); return 2; }
			}

			BlockingCollection<string> lines = new BlockingCollection<string>();
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null) lines.Add(line);
				lines.Add("quit");
			});
			reader.IsBackground = true;

			Boot.Start(server, editor, System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
			// The inspector's test UDID, which the editor's emulator login reads.
			if (udid != null) SettingManager.instance.m_strTestUDID = udid;
			// The inspector's other settings: a SettingManager field by name, an enum by its value's name.
			foreach (string setting in settings)
			{
				string[] pair = setting.Split(new[] { '=' }, 2);
				System.Reflection.FieldInfo field = typeof(SettingManager).GetField(pair[0]);
				if (field == null || pair.Length < 2) { Console.WriteLine("no setting " + setting); return 2; }
				field.SetValue(SettingManager.instance, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, pair[1]) : Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
			}
			reader.Start();

			Stopwatch clock = Stopwatch.StartNew();
			double last = 0, waitUntil = 0;
			const double frame = 1.0 / 30;
			while (true)
			{
				double now = clock.Elapsed.TotalSeconds;
				string line;
				if (now >= waitUntil && lines.TryTake(out line))
				{
					double wait;
					if (!Run(line.Trim(), out wait)) break;
					waitUntil = now + wait;
				}
				Engine.Step((float)(now - last));
				last = now;
				if (Engine.QuitRequested) break;
				double sleep = last + frame - clock.Elapsed.TotalSeconds;
				if (sleep > 0) Thread.Sleep(TimeSpan.FromSeconds(sleep));
			}
			Engine.Quit();
			return 0;
		}

		/// <summary>Runs one command; false means quit. wait gives the seconds to hold further input.</summary>
		static bool Run(string line, out double wait)
		{
			wait = 0;
			string[] parts = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string command = parts.Length > 0 ? parts[0] : string.Empty;
			string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			switch (command)
			{
				case "": break;
				case "quit": return false;
				case "screen": Console.Write(Screen.Render()); Console.WriteLine("--"); break;
				case "back": Input.Press(KeyCode.Escape); break;
				case "click":
					// A last word that is a number picks the nth of several objects of that name.
					int nth = 0, space = arg.LastIndexOf(' ');
					string name = space > 0 && int.TryParse(arg.Substring(space + 1), out nth) ? arg.Substring(0, space) : arg;
					if (!Engine.Click(name, nth)) Console.WriteLine("nothing active named " + arg);
					break;
				case "wait":
					if (!double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out wait)) Console.WriteLine(Usage);
					break;
				default: Console.WriteLine(Usage); break;
			}
			return true;
		}
	}
}
