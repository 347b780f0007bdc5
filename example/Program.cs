/*
 * Runs each line from standard input through a new host until input ends or quitting is requested,
 * then saves preferences.
 */
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host host = Host.Start();
        string line;
        while (!Application.quitRequested && (line = System.Console.ReadLine()) != null)
        {
            host.Run(line);
        }
        PlayerPrefs.Save();
    }
}
