// The start: the host's part (Host.cs), then the frame loop, printing the game's own status line.
using System;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Host.Start();
			EngineLoop.Frames(10);
			Console.WriteLine("exceptions: " + EngineLoop.exceptions.Count);
		}
	}
}
