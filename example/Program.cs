// The start: the host's part (Host.cs), then the frame loop from 07:00 to after school (18:00), printing
// Main's own status line (StatusText) once per game hour. Loading runs at 60 frames a second; the day at
// 5 frames a second of game time, so that it ends within about a minute.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Yandere.Main main = Host.Start();
			while (!main.loadComplete) EngineLoop.Frame();
			EngineLoop.step = 0.2f;
			Text status = GameObject.Find("/Canvas").transform.Find("Game/StatusText").GetComponent<Text>();
			int hour = -1;
			for (int frame = 0; frame < 25000 && main.datetime < 18.5f * 3600; frame++) {
				EngineLoop.Frame();
				if ((int)(main.datetime / 3600) == hour) continue;
				hour = (int)(main.datetime / 3600);
				Console.WriteLine(status.text);
			}
			Console.WriteLine(status.text);
			Console.WriteLine("exceptions logged: " + EngineLoop.exceptions.Count);
		}
	}
}
