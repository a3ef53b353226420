/*
 * Starts the host and runs each line of standard input as a command; a command that throws is
 * logged and reading goes on.
 */
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Host.Run(line);
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message);
			}
		}
	}
}
