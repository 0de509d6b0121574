/*
 * Starts the game as the engine would: registers scene 0, loads it, runs frames until the menu
 * is up, then prints the log and what the main screen and the options show.
 * "moregames-server PORT" instead runs the replacement of the more-games server until stopped.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "moregames-server")
        {
            MoreGamesServer.Start(int.Parse(args[1]));
            Console.WriteLine("More-games server on 127.0.0.1:" + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        Engine.AddScene(0, "Menu", MenuScene.Build);
        SceneManager.LoadScene(0);
        MenuController menu = UnityEngine.Object.FindObjectOfType<MenuController>();
        Engine.RunUntil(() => menu.mainSreen.gameObject.activeSelf);

        Console.WriteLine("--- Scene " + SceneManager.GetActiveScene().buildIndex + " started");
        Console.WriteLine("Main screen active: " + menu.mainSreen.gameObject.activeSelf);
        Console.WriteLine("Rate button active: " + menu.rateButton.gameObject.activeSelf);
        ButtonList options = menu.options.GetComponent<ButtonList>();
        Console.WriteLine("Options: " + options.buttons[4].transform.GetChild(0).GetComponent<Text>().text +
                          ", " + options.buttons[5].transform.GetChild(0).GetComponent<Text>().text);
        Console.WriteLine("Log lines: " + Engine.Log.Count);
        return menu.mainSreen.gameObject.activeSelf ? 0 : 1;
    }
}
