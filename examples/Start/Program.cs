// The start: does Unity's part for the first scene and no more. It builds the first scene's objects
// (PreloaderScript and the helpers that live across scenes), starts the game server stand-in with
// this example's own config (server/), runs frames until startup is done and prints what the game did.
// Arguments: the device language (English, French, Italian, Spanish, Portuguese, German...) and
// "offline". PlayerPrefs live in ./PlayerData, so a second run is a second session.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        bool offline = args.Contains("offline");
        string language = args.FirstOrDefault(a => a != "offline") ?? "English";
        Application.systemLanguage = Enum.TryParse(language, out SystemLanguage device) ? device : SystemLanguage.Unknown;
        Application.internetReachability = offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.persistentDataPath = Path.GetFullPath("PlayerData");

        GameServer server = offline ? null : new GameServer(Path.Combine(AppContext.BaseDirectory, "server"));
        new GameObject("DynamicRALVENIXValues").AddComponent<DynamicRALVENIXValues>();
        new GameObject("GameSave").AddComponent<GameSave>();
        new GameObject("MovesTimer").AddComponent<MovesTimer>();
        new GameObject("RALVENIXAdHelper").AddComponent<RALVENIXAdHelper>();
        new GameObject("SaveScript").AddComponent<SaveScript>();
        new GameObject("G2WIAPHelper").AddComponent<G2WIAPHelper>();
        new GameObject("G2WPNSAndroid").AddComponent<G2WPNSAndroid>();
        new GameObject("RALVENIXBackButtonHelper").AddComponent<RALVENIXBackButtonHelper>();
        new GameObject("Preloader").AddComponent<PreloaderScript>();
        Host.Frames(30);
        server?.Stop();

        Console.WriteLine();
        Console.WriteLine("language: " + GameConstants.currentLanguage);
        Console.WriteLine("session: " + GameConstants.sessionCount);
        Console.WriteLine("days since install: " + GameConstants.daysSinceInstall);
        Console.WriteLine("coins: " + StoreConstants.totalCoins + ", moves: " + StoreConstants.totalMoves);
        Console.WriteLine("stories: " + DynamicConstants.numberOfStories + ", chapters per story: " + string.Join(", ", DynamicConstants.storyChapters));
        Console.WriteLine("remote config fetched: " + DynamicConstants.onlineValuesFetched + ", promo images: " + DynamicRALVENIXValues.bUrlLoad);
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("analytics:");
        foreach (string line in Host.Log.Where(l => l.StartsWith("Analytics: ")))
        {
            Console.WriteLine("  " + line.Substring("Analytics: ".Length));
        }
        Console.WriteLine("errors: " + Host.Errors.Count);
        return Host.Errors.Count == 0 ? 0 : 1;
    }
}
