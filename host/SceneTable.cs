// The scenes of the build, which the engine would read from its scene files: for each build index a name and
// its objects, each given as "path:Component,Component" ("!" after the name: starts inactive). Components are
// named by type; the engine stand-in gives every inspector field that is left empty a blank placeholder.
using System;
using System.Linq;
using UnityEngine;

public static class SceneTable
{
    // The shared dialogs zooGame finds among the UI root's children.
    private const string Loading = "UI Root/LoadingDialog!:UIWidget,LoadingDialogController";
    private const string Tips = "UI Root/CommonDialog!:UIWidget,CommonTipsDialog";
    private const string Store = "UI Root/Store!:UIWidget,StoreUIController";
    private const string Exit = "UI Root/ExitDialog!:UIWidget,ExitDialogController";
    // The game scene's UI: its objects are named after the inspector fields they wire.
    private const string GameUI = "UI Root/GameUI";
    private const string Goal = GameUI + "/StageCondition/ChessCountsGameObject/ChessConditions/Chess";
    private const string Tool = GameUI + "/GameToolList/";

    private static readonly string[][] sScenes =
    {
        new[] { "Splash", "Splash:Splash", "SingletonGameObject:zooGame" },
        new[] { "LoginUIScene", "LoginUIScene:LoginUIScene", "UI Root:UIRoot", "UI Root/Camera:Camera", Loading, Tips, Store, Exit },
        new[] { "LoadingScene", "LoadingScene:LoadingSceneController" },
        new[] { "MainScene" },
        new[] { "GameScene", "GameScene:GameScene", "GameScene/BgMask!:BoxCollider", "GameScene/BoardGridRoot", "GameScene/StaticChessRoot",
            "GameScene/MovingChessRoot", "GameScene/RayBubbleRoot", "UI Root:UIRoot", "UI Root/Camera:Camera", GameUI + ":GameUIController",
            GameUI + "/StageCondition:StageConditionDisplayController", GameUI + "/StageCondition/StageConditionCenter",
            Goal + "0:EachChessCondition", Goal + "1:EachChessCondition", Goal + "2:EachChessCondition", Goal + "3:EachChessCondition",
            Goal + "4:EachChessCondition", Goal + "5:EachChessCondition",
            Tool + "DisappearToolItem:UIWidget,GameToolItem", Tool + "DisappearToolItem/Icon:UISprite",
            Tool + "RearrangeToolItem:UIWidget,GameToolItem", Tool + "RearrangeToolItem/Icon:UISprite",
            Tool + "ExchangeToolItem:UIWidget,GameToolItem", Tool + "ExchangeToolItem/Icon:UISprite",
            Tool + "GlassesToolItem:UIWidget,GameToolItem", Tool + "GlassesToolItem/Icon:UISprite",
            Tool + "Add5StepsToolItem:UIWidget,GameToolItem", Tool + "Add5StepsToolItem/Icon:UISprite",
            GameUI + "/gameOperationDialog!:UIWidget", GameUI + "/gameSuccessGameObject!:UIWidget,GameResultController",
            GameUI + "/gameSuccessGameObject/Stars:Animator", GameUI + "/gameSuccessGameObject/Stars/Star1",
            GameUI + "/gameSuccessGameObject/Stars/Star2", GameUI + "/gameSuccessGameObject/Stars/Star3",
            GameUI + "/gameSuccessGameObject/DropKeyPrefab:DropKey", GameUI + "/gameFailedOGameObject!:UIWidget,GameResultController",
            GameUI + "/BuyFiveStepWhenFinishedDialog!:UIWidget,BuyFiveStepController", GameUI + "/BuyToolController!:UIWidget,BuyGameToolController",
            GameUI + "/GameSuccessTipObject!", GameUI + "/GameFailTipObject!", GameUI + "/RearrageTipGameObject!", GameUI + "/ToolHint!",
            GameUI + "/DisappearToolAnim!:Animator", Loading, Tips, Store, Exit },
        new[] { "PetScene" },
        new[] { "ChoosePetScene", "UI Root:UIRoot", "UI Root/Camera:Camera", Loading, Tips, Store, Exit },
    };

    public static void Register()
    {
        EngineStandIn.Scenes.Clear();
        foreach (var scene in sScenes)
        {
            var objects = scene.Skip(1).ToArray();
            EngineStandIn.Scenes.Add(new System.Collections.Generic.KeyValuePair<string, Action>(scene[0], () => Build(objects)));
        }
    }

    /// <summary>A type of the game's assembly or of the stand-ins, by name.</summary>
    public static Type FindType(string name)
    {
        return System.Reflection.Assembly.Load("Zoo").GetType(name) ?? typeof(GameObject).Assembly.GetType(name)
            ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name);
    }

    private static void Build(string[] objects)
    {
        foreach (var spec in objects)
        {
            var parts = spec.Split(':');
            var path = parts[0].Split('/');
            Transform parent = null;
            foreach (var name in path)
            {
                bool inactive = name.EndsWith("!");
                var clean = inactive ? name.TrimEnd('!') : name;
                var found = parent == null ? EngineStandIn.Roots().FirstOrDefault(g => g.name == clean)?.transform : parent.Find(clean);
                if (found == null)
                {
                    var go = new GameObject(clean);
                    if (parent != null) go.transform.SetParent(parent, false);
                    if (inactive) go.SetActive(false);
                    found = go.transform;
                }
                parent = found;
            }
            if (parts.Length < 2) continue;
            foreach (var typeName in parts[1].Split(','))
            {
                var type = FindType(typeName);
                if (type == null) Debug.LogWarning("Scene component not in the build: " + typeName);
                else parent.gameObject.AddComponent(type);
            }
        }
    }
}
