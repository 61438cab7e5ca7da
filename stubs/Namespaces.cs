// Stand-ins for namespaces the scripts name in `using` lines and use nothing from (Unity's scene
// management and ads, a screenshot tool). An empty namespace reaches no other assembly, so
// src/Game.csproj compiles this file into the game itself.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Advertisements { }
namespace DarkArtsStudios.ScreenshotCreator.Runtime { }
