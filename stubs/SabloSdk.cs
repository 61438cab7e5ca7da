// Stand-in for the SabloSdk ad SDK: prints one line per call and shows no ad.
using System;

public class SabloSdk
{
    public static readonly SabloSdk Instance = new SabloSdk();

    public void ShowBanner() => Console.WriteLine("SabloSdk: ShowBanner");
    public void HideBanner() => Console.WriteLine("SabloSdk: HideBanner");
    public void ShowSequence(int sequence) => Console.WriteLine("SabloSdk: ShowSequence(" + sequence + ")");
    public void LogScreen(string screen) => Console.WriteLine("SabloSdk: LogScreen(" + screen + ")");
}
