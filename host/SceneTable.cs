// The scenes of the build, which the engine would read from its scene files: for each build index a name and
// its objects, each given as "path:Component,Component" ("!" after the name: starts inactive). Components are
// named by type; the engine stand-in gives every inspector field that is left empty a blank placeholder.
// "path>Field=path,path" wires an inspector field of a component on that object, as the editor does: a list or
// array gets every object named, any other field the first. Prefabs the code loads from Resources are given
// the same way, their paths relative to the prefab.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public static class SceneTable
{
    // The shared dialogs zooGame finds among the UI root's children.
    private const string Loading = "UI Root/LoadingDialog!:UIWidget,LoadingDialogController";
    /// <summary>
    /// Each dialog spec is reused by several scenes below, so every scene that lists one gets its
    /// own copy of that dialog, built inactive.
    /// </summary>
    private const string Tips = "UI Root/CommonDialog!:UIWidget,CommonTipsDialog";
    private const string Store = "UI Root/Store!:UIWidget,StoreUIController";
    private const string Exit = "UI Root/ExitDialog!:UIWidget,ExitDialogController";

    // The game scene's UI and its tool buttons, in the order GameUIController maps the tools.
    private const string GameUI = "UI Root/GameUI";
    /// <summary>
    /// Each name expands to three specs: the tool object with UIWidget and GameToolItem, its Icon
    /// child with a UISprite, and a wire of the tool's Icon field. GameToolList is then filled in
    /// this same order.
    /// </summary>
    private static readonly string[] GameTools = { "DisappearToolItem", "RearrangeToolItem", "ExchangeToolItem", "GlassesToolItem", "Add5StepsToolItem" };
    // A piece: the child the board finds its Chess on, with the collider a touch rays at.
    private const string Piece = "Chess:zoo.Chess,BoxCollider";

    // The map's stage buttons are the children of Prefabs/Main/StageContainer, named by stage number, then the
    // side stages of branchstageunlock (21001, 21002).
    private const int MapStages = 80;
    /// <summary>
    /// Side stage names are "2100" with the stage's index appended, so 2 gives 21001 and 21002.
    /// </summary>
    private const int SideStages = 2;

    /// <summary>
    /// The position in this array is the build index, so Splash is index 0, the scene
    /// GameHost.Start loads. Element 0 of each inner array is the scene's name and the rest are its
    /// specs. PetScene has no specs, so loading it builds nothing.
    /// </summary>
    private static readonly string[][] sScenes =
    {
        // The reminders clear the last run's notification before zooGame sets the start-up one; the analytics
        // hook needs zooGame's Umeng set-up. Both stay with the kept object.
        new[] { "Splash", "Splash:Splash", "SingletonGameObject:zoo.zooLocalNotification,zooGame,UmengManager",
            "UI Root:UIRoot", "UI Root/Camera:Camera", Loading, Exit },
        new[] { "LoginUIScene", "LoginUIScene:LoginUIScene", "UI Root:UIRoot", "UI Root/Camera:Camera", Loading, Tips, Store, Exit },
        new[] { "LoadingScene", "LoadingScene:LoadingSceneController", "UI Root:UIRoot", "UI Root/Camera:Camera", Loading, Exit },
        new[] { "MainScene", "UI Root:UIRoot", "UI Root/Camera:Camera", Loading, Tips, Store, Exit,
            "MapCamera:Camera,FitCamera,DragObject", "MapCamera>currentCamera=MapCamera",
            "Map/StageContainer", "Map/StarContainer", "Map/Lock21", "Map/Lock41", "Map/Lock61",
            "UI Root/ConsumeBar:ConsumeUIController",
            "UI Root/PassCondition!:UIWidget,PassConditionController", "UI Root/PassCondition/Stars:ScoreStarUIController",
            "UI Root/PassCondition>mScoreStarUiController=UI Root/PassCondition/Stars" }
            .Concat(Each(3, "UI Root/PassCondition/Stars/Star{0}:UISprite", "UI Root/PassCondition/Stars/NoStar{0}:UISprite",
                "UI Root/PassCondition/Condition{0}/Container:UIWidget"))
            .Concat(new[] {
            "UI Root/PassCondition/Stars>ScoreSpriteList=" + Names(3, "UI Root/PassCondition/Stars/Star{0}"),
            "UI Root/PassCondition/Stars>UnScoreSpriteList=" + Names(3, "UI Root/PassCondition/Stars/NoStar{0}"),
            "UI Root/PassCondition>passConditionContainer=" + Names(3, "UI Root/PassCondition/Condition{0}/Container"),
            "UI Root/ItemsChoosed!:UIWidget,ItemsChoosedController" })
            .Concat(Each(6, "UI Root/ItemsChoosed/Tool{0}:UIWidget,ItemChoosedItem"))
            .Concat(new[] {
            "UI Root/ItemsChoosed>ToolItemList=" + Names(6, "UI Root/ItemsChoosed/Tool{0}"),
            "UI Root/Setting!:UIWidget", "UI Root/TipsDialog!:UIWidget,CommonTipsDialogWithoutButton",
            "UI Root/AboutDialog!:UIWidget,AboutController", "UI Root/UnlockBigStage!:UIWidget,UnlockBigStageController",
            "UI Root/PurchaseKey!:UIWidget,PurchaseKeyController", "UI Root/ZToolTip:UIWidget,ZToolTip",
            "UI Root/MainSenceUI:MainSenceUI", "UI Root/MainSenceUI/About!", "UI Root/MainSenceUI/MoreGame!",
            "UI Root/MainSenceUI>AboutGameObject=UI Root/MainSenceUI/About", "UI Root/MainSenceUI>MoreGameObject=UI Root/MainSenceUI/MoreGame",
            "UI Root/MainSenceUI>BigStageUnlockList=Map/Lock21,Map/Lock41,Map/Lock61",
            "UI Root/MainSenceUI>BuyConsumeGameObject=UI Root/ConsumeBar",
            "UI Root/MainSenceUI>passStageConditionGameObject=UI Root/PassCondition",
            "UI Root/MainSenceUI>itemChoosedGameobject=UI Root/ItemsChoosed",
            "UI Root/MainSenceUI>settingGameObject=UI Root/Setting",
            "UI Root/MainSenceUI>tipsDialogGameObject=UI Root/TipsDialog",
            "UI Root/MainSenceUI>AboutDialog=UI Root/AboutDialog",
            "UI Root/MainSenceUI>UnlockBigStageDialog=UI Root/UnlockBigStage",
            "UI Root/MainSenceUI>PurchaseKeyDialog=UI Root/PurchaseKey" }).ToArray(),
        new[] { "GameScene", "GameScene:GameScene", "GameScene/BgMask!:BoxCollider", "GameScene>BgMask=GameScene/BgMask",
            "GameScene/BoardGridRoot", "GameScene/StaticChessRoot", "GameScene/MovingChessRoot", "GameScene/RayBubbleRoot",
            "UI Root:UIRoot", "UI Root/Camera:Camera", Loading, Tips, Store, Exit, GameUI + ":GameUIController",
            GameUI + "/StageCondition:StageConditionDisplayController", GameUI + "/StageCondition/StageConditionCenter",
            GameUI + "/StageCondition/Animals", GameUI + "/StageCondition>ChessCountsGameObject=" + GameUI + "/StageCondition/Animals",
            GameUI + "/Success!:UIWidget,GameResultController", GameUI + "/Fail!:UIWidget,GameResultController" }
            .Concat(Each(6, GameUI + "/StageCondition/Animals/Animal{0}:EachChessCondition"))
            .Concat(GameTools.SelectMany(t => new[] { GameUI + "/Tools/" + t + ":UIWidget,GameToolItem", GameUI + "/Tools/" + t + "/Icon:UISprite",
                GameUI + "/Tools/" + t + ">Icon=" + GameUI + "/Tools/" + t + "/Icon" }))
            .Concat(Each(3, GameUI + "/Success/Stars/Star{0}"))
            .Concat(new[] { "/Success", "/Fail" }.SelectMany(d => Each(3, GameUI + d + "/StarBar/Star{0}:UISprite", GameUI + d + "/StarBar/NoStar{0}:UISprite")
                .Concat(new[] { GameUI + d + "/StarBar:ScoreStarUIController", GameUI + d + ">mScoreStarUiController=" + GameUI + d + "/StarBar",
                GameUI + d + "/StarBar>ScoreSpriteList=" + Names(3, GameUI + d + "/StarBar/Star{0}"),
                GameUI + d + "/StarBar>UnScoreSpriteList=" + Names(3, GameUI + d + "/StarBar/NoStar{0}") })))
            .Concat(new[] {
            GameUI + "/StageCondition>ChessConditions=" + Names(6, GameUI + "/StageCondition/Animals/Animal{0}"),
            GameUI + ">GameToolList=" + string.Join(",", GameTools.Select(t => GameUI + "/Tools/" + t)),
            GameUI + "/Operation!:UIWidget", GameUI + ">gameOperationDialog=" + GameUI + "/Operation",
            GameUI + ">gameSuccessGameObject=" + GameUI + "/Success",
            GameUI + "/Success/Stars:Animator", GameUI + "/Success>Stars=" + Names(3, GameUI + "/Success/Stars/Star{0}"),
            GameUI + "/Success/DropKey:DropKey", GameUI + "/Success>DropKeyPrefab=" + GameUI + "/Success/DropKey",
            GameUI + ">gameFailedOGameObject=" + GameUI + "/Fail",
            GameUI + "/BuyFiveSteps!:UIWidget,BuyFiveStepController", GameUI + ">BuyFiveStepWhenFinishedDialog=" + GameUI + "/BuyFiveSteps",
            GameUI + "/BuyTool!:UIWidget,BuyGameToolController", GameUI + ">BuyToolController=" + GameUI + "/BuyTool",
            GameUI + "/SuccessTip!", GameUI + ">GameSuccessTipObject=" + GameUI + "/SuccessTip",
            GameUI + "/FailTip!", GameUI + ">GameFailTipObject=" + GameUI + "/FailTip",
            GameUI + "/RearrangeTip!", GameUI + ">RearrageTipGameObject=" + GameUI + "/RearrangeTip",
            GameUI + "/ToolHint!", GameUI + ">ToolHint=" + GameUI + "/ToolHint",
            GameUI + "/DisappearAnim!:Animator", GameUI + ">DisappearToolAnim=" + GameUI + "/DisappearAnim" }).ToArray(),
        new[] { "PetScene" },
        new[] { "ChoosePetScene", "UI Root:UIRoot", "UI Root/Camera:Camera", Loading, Tips, Store, Exit,
            "UI Root/ChoosePet:UIWidget,ChoosePetSceneController" }
            .Concat(Each(4, "UI Root/ChoosePet/Pet{0}:UIWidget,HatchPetItem"))
            .Concat(new[] { "UI Root/ChoosePet>HatchPetItemList=" + Names(4, "UI Root/ChoosePet/Pet{0}") }).ToArray(),
    };

    // Prefabs that are more than a blank object: the path ("!": saved inactive), then its objects.
    private static readonly string[][] sPrefabs =
    {
        new[] { "Game/chess0", Piece }, new[] { "Game/chess1", Piece }, new[] { "Game/chess2", Piece }, new[] { "Game/chess3", Piece },
        new[] { "Game/chess4", Piece }, new[] { "Game/chess5", Piece }, new[] { "Game/ballon", Piece }, new[] { "Game/gas", Piece },
        new[] { "Chess/AddGlasses", ":AddGlassManager", "H/HGlasses:MeshRenderer,BoxCollider", "V/VGlasses:MeshRenderer,BoxCollider",
            ">HRenderer=H/HGlasses", ">VRenderer=V/VGlasses" },
        new[] { "Prefabs/UserGuide/GameUserGuide", ":GameUserGuide" },
        new[] { "Prefabs/UserGuide/UIUserGuide", ":UIUserGuide" },
        new[] { "Prefabs/Main/StageContainer", "Player", "Player/Logo:UISprite" }.Concat(Each(MapStages, "{0}:UIWidget,StageItem"))
            .Concat(Each(SideStages, "2100{0}:UIWidget,StageItem")).ToArray(),
        // The path stars before each stage, by stage number, each showing its lit or its dark point.
        new[] { "Prefabs/Main/StarContainer" }.Concat(Each(MapStages, "{0}:StageStarItemList", "{0}/Star:StageStar")).ToArray(),
        new[] { "Prefabs/Main/Store!", ":UIWidget,StoreUIController" },
        new[] { "Prefabs/Main/DailyLoginDialog!", ":UIWidget,DailyLoginController" }
            .Concat(Each(30, "Days/Day{0}:UIWidget,DailyLoginItem")).Concat(new[] { ">DayDailyLoginItemList=" + Names(30, "Days/Day{0}") }).ToArray(),
        new[] { "Prefabs/Main/Pack!", ":UIWidget,PackUIController", "Pages/Page1:PackPage", "Toggles/Page1:UIToggle" }
            .Concat(Each(12, "Pages/Page1/Slot{0}:UIWidget,PackItemController", "Pages/Page1/Slot{0}/Content:UIWidget",
                "Pages/Page1/Slot{0}/Content/Number:UILabel", "Pages/Page1/Slot{0}/Content/Chip:UIWidget",
                "Pages/Page1/Slot{0}>ContentWidget=Pages/Page1/Slot{0}/Content", "Pages/Page1/Slot{0}>ChipNumber=Pages/Page1/Slot{0}/Content/Number",
                "Pages/Page1/Slot{0}>ChipContainer=Pages/Page1/Slot{0}/Content/Chip"))
            .Concat(new[] { "Pages/Page1>PackItemList=" + Names(12, "Pages/Page1/Slot{0}"), ">PackPageList=Pages/Page1", ">PageNumberToggleList=Toggles/Page1" })
            .ToArray(),
        new[] { "Prefabs/Main/ExchangeTool!", ":UIWidget,ExchangeToolController", "Mask!", "Result!:UIWidget", "Result/Single", "Result/Single/Item", "Result/Six" }
            .Concat(Each(16, "Tools/Item{0}:UIWidget,ExchangeToolItem"))
            .Concat(Each(6, "Result/Six/Slot{0}!", "Result/Six/Slot{0}/Item", "Result/Six/Slot{0}/Number:UILabel"))
            .Concat(new[] { ">ToolItemList=" + Names(16, "Tools/Item{0}"), ">MaskGameObject=Mask", ">ExchangedResultContainer=Result",
                ">SingleExchangeResultContainer=Result/Single", ">SingleExchangedResult=Result/Single/Item", ">ExchangeSixResultContainer=Result/Six",
                ">SixExchangedResultContainer=" + Names(6, "Result/Six/Slot{0}"), ">SixExchangedResulList=" + Names(6, "Result/Six/Slot{0}/Item"),
                ">SixExchangedResultNumberList=" + Names(6, "Result/Six/Slot{0}/Number") }).ToArray(),
        // The pet screens the map's pet button opens: the hub and its pages.
        new[] { "Prefabs/Main/PetContainer!", ":UIWidget,PetMainController", "PlayPet:UIWidget,PlayerPetController", "PlayPet/Fruit:UIWidget",
            "PetNest!:UIWidget,PetNestUIController", "PetNest/Grid:UIGrid,UICenterOnChild", "PetNest/Data:UIWidget", "PetNest/Data/Level:UILabel",
            "PetNest/Data/Stars:StarLevelController", "PetNest/Unlock:UIWidget", "PetNest/Unlock/Need:UILabel", "PetNest/Unlock/Number:UILabel",
            "PetNest/Unlock/Diamond:UIWidget", "PetNest/Unlock/Diamond/Number:UILabel",
            "PetDetail!:UIWidget,PetDetailUIController", "PetDetail/Stars:UITable", "PetDetail/Effect!", "PetChip!:UIWidget,PetChipUIController",
            "FruitDetail!:UIWidget,PetUIController", "FruitDetail/Next:UIWidget", "FruitDetail/Next/Level:UILabel", "FruitDetail/Next/Hurt:UILabel",
            "FruitDetail/Next/Coin:UILabel", "FruitDetail/Top!:UIWidget" }
            .Concat(Each(4, "PetNest/Grid/Pet{0}:UIWidget,PetChooseItem", "PetNest/Grid/Pet{0}/Container", "PetNest/Data/Stars/Star{0}:UISprite",
                "PetDetail/Stars/Star{0}:UISprite"))
            .Concat(Each(3, "PetDetail/Card{0}:spec.UpgradeExpCard"))
            // The chip picker offers as many cards as the detail page has card slots.
            .Concat(Each(3, "PetChip/Chip{0}:UIToggle,ExpChipItemController", "PetChip/Chip{0}>ChipToggle=PetChip/Chip{0}"))
            .Concat(new[] { ">PlayPetGameObject=PlayPet", ">PetPackGameObject=PetNest", ">PetDetailGameObject=PetDetail", ">PetChipGameObject=PetChip",
            ">FruitDetailGameObject=FruitDetail", "PlayPet>PetPackGameObject=PetNest", "PlayPet>PetDetailGameObject=PetDetail",
            "PlayPet>FruitDetailGameObject=FruitDetail", "PlayPet>FruitContainerList=PlayPet/Fruit",
            "PetNest>UiGrid=PetNest/Grid", "PetNest>UiCenterOnChild=PetNest/Grid", "PetNest>mChildList=" + Names(4, "PetNest/Grid/Pet{0}"),
            "PetNest>PetItemContainerList=" + Names(4, "PetNest/Grid/Pet{0}/Container"), "PetNest>PetDataContainer=PetNest/Data",
            "PetNest>PetLevel=PetNest/Data/Level", "PetNest>PetStarLevel=PetNest/Data/Stars",
            "PetNest/Data/Stars>Stars=" + Names(4, "PetNest/Data/Stars/Star{0}"), "PetNest>UnLockConditionContainer=PetNest/Unlock",
            "PetNest>PetChipNeedCondition=PetNest/Unlock/Need", "PetNest>PetChipNumber=PetNest/Unlock/Number",
            "PetNest>DiamondUnlockCondition=PetNest/Unlock/Diamond", "PetNest>UnLockDiamondNumber=PetNest/Unlock/Diamond/Number",
            "PetDetail>PetStartTable=PetDetail/Stars", "PetDetail>PetUpgradeEffectObject=PetDetail/Effect",
            "PetDetail>PetStarLevelList=" + Names(4, "PetDetail/Stars/Star{0}"), "PetDetail>ExperienceCardList=" + Names(3, "PetDetail/Card{0}"),
            "PetChip>ChipItemList=" + Names(3, "PetChip/Chip{0}"),
            "FruitDetail>NextLevelContainer=FruitDetail/Next", "FruitDetail>NextLevelPetLevel=FruitDetail/Next/Level",
            "FruitDetail>NextLevelPetHurt=FruitDetail/Next/Hurt", "FruitDetail>UpgradNextLevelCoin=FruitDetail/Next/Coin",
            "FruitDetail>TopLevelContainer=FruitDetail/Top" }).ToArray(),
    };

    /// <summary>
    /// Lets the prefab pass run only on the first Register; later calls only rebuild the scene
    /// list.
    /// </summary>
    private static bool sPrefabsBuilt;

    /// <summary>
    /// Numbers run from 1, and every format is expanded for one number before the next number.
    /// Each(2, "A{0}", "A{0}/B") gives A1, A1/B, A2, A2/B, so an object's own spec comes before its
    /// children's.
    /// </summary>
    private static string[] Each(int count, params string[] formats)
    {
        return Enumerable.Range(1, count).SelectMany(i => formats.Select(f => string.Format(f, i))).ToArray();
    }

    /// <summary>
    /// Names(3, "Star{0}") gives "Star1,Star2,Star3", the comma-separated target list that a wire
    /// spec takes after its "=".
    /// </summary>
    private static string Names(int count, string format) { return string.Join(",", Each(count, format)); }

    public static void Register()
    {
        // Clearing first keeps a repeated Register from appending a second set, which would push
        // every scene past its build index.
        EngineStandIn.Scenes.Clear();
        foreach (var scene in sScenes)
        {
            // Copied per scene so each delegate captures its own spec list; the delegate runs only
            // when that scene loads.
            var objects = scene.Skip(1).ToArray();
            EngineStandIn.Scenes.Add(new System.Collections.Generic.KeyValuePair<string, Action>(scene[0], () => Build(objects)));
        }
        if (sPrefabsBuilt) return;
        sPrefabsBuilt = true;
        foreach (var prefab in sPrefabs)
        {
            // The "!" mark is stripped before loading, and the mark itself sets whether the prefab
            // root starts active.
            var root = Resources.Load<GameObject>(prefab[0].TrimEnd('!'));
            root.SetActive(!prefab[0].EndsWith("!"));
            // Passing the root makes every path relative to it. An empty path, as in
            // ":UIWidget,StoreUIController", names the root itself.
            Build(prefab.Skip(1).ToArray(), root.transform);
        }
    }

    /// <summary>A type of the game's assembly or of the stand-ins, by name.</summary>
    public static Type FindType(string name)
    {
        return System.Reflection.Assembly.Load("Zoo").GetType(name) ?? typeof(GameObject).Assembly.GetType(name)
            ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name);
    }

    /// <summary>Builds a scene's objects, or a prefab's under its root (a placeholder, which makes the children
    /// it is asked for and adds the components it lacks).</summary>
    private static void Build(string[] objects, Transform root = null)
    {
        foreach (var spec in objects)
        {
            // Any "=" makes the spec a wire of the form "path>Field=targets". Object paths
            // therefore cannot contain "=", and a spec starting with "=" is not read as a wire.
            int eq = spec.IndexOf('=');
            if (eq > 0)
            {
                // Targets are split on commas alone, so a target list must have no spaces.
                Wire(spec.Substring(0, eq), spec.Substring(eq + 1).Split(','), root);
                continue;
            }
            var parts = spec.Split(':');
            // The object is found or made even when no components follow. A bare spec such as
            // "Map/Lock21" just creates the object and applies any "!" in its path.
            var parent = Find(parts[0], root);
            if (parts.Length < 2) continue;
            // In a scene, each listed type is added with AddComponent, so an object's components
            // belong on one spec line. In a prefab, GetComponent is asked instead, and the
            // placeholder adds what it lacks.
            foreach (var typeName in parts[1].Split(','))
            {
                var type = FindType(typeName);
                // An unknown type is logged and skipped, and the rest of the spec still builds.
                if (type == null) Debug.LogWarning("Scene component not in the build: " + typeName);
                else if (root != null) parent.gameObject.GetComponent(type);
                else parent.gameObject.AddComponent(type);
            }
        }
    }

    /// <summary>
    /// Walks the path one name at a time, creating each missing object on the way, so a spec may
    /// name a child before its parent's own spec. "UI Root/LoadingDialog!" finds or makes UI Root,
    /// then LoadingDialog under it, and deactivates LoadingDialog.
    /// </summary>
    private static Transform Find(string path, Transform root)
    {
        Transform parent = root;
        // Empty names are dropped, so an empty path returns the starting transform: the prefab
        // root, or null in a scene.
        foreach (var name in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
        {
            // "!" may mark any level of a path, not only the last.
            bool inactive = name.EndsWith("!");
            var clean = inactive ? name.TrimEnd('!') : name;
            // At the top of a scene path, the first root whose name matches is taken; below that,
            // Transform.Find looks among the direct children.
            var found = parent == null ? EngineStandIn.Roots().FirstOrDefault(g => g.name == clean)?.transform : parent.Find(clean);
            if (found == null)
            {
                var go = new GameObject(clean);
                // SetParent with false keeps the new object's local position instead of its world
                // position.
                if (parent != null) go.transform.SetParent(parent, false);
                found = go.transform;
            }
            // Objects are only ever switched off here, never on. Once a path marked with "!"
            // deactivates an object, later specs naming it without the mark leave it inactive.
            if (inactive) found.gameObject.SetActive(false);
            parent = found;
        }
        return parent;
    }

    private static void Wire(string owner, string[] targets, Transform root)
    {
        // The last ">" splits the owner from the field. "UI
        // Root/PassCondition>mScoreStarUiController" gives the path "UI Root/PassCondition" and
        // the field "mScoreStarUiController". A prefab's ">Field" gives an empty path, meaning the
        // root.
        int gt = owner.LastIndexOf('>');
        var go = Find(owner.Substring(0, gt), root).gameObject;
        // Only public instance fields are found by GetField, and the first component on the object
        // that has the named field is the one wired.
        foreach (var c in go.GetComponents<Component>())
        {
            var field = c.GetType().GetField(owner.Substring(gt + 1));
            if (field == null) continue;
            var type = field.FieldType;
            // An array takes its element type and a generic field such as List<T> takes its first
            // type argument; any other field uses its own type.
            var element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : type;
            // Targets are found or created like any path. Each yields either the GameObject itself
            // or its component of the element type, which is null if the target does not have that
            // component yet.
            var values = targets.Select(t => Find(t, root).gameObject).Select(t => element == typeof(GameObject) ? t : (object)t.GetComponent(element)).ToArray();
            if (type.IsArray)
            {
                // The values are collected as objects, so a new array of the element type is made
                // and Array.Copy casts each value into it.
                var array = Array.CreateInstance(element, values.Length);
                Array.Copy(values, array, values.Length);
                field.SetValue(c, array);
            }
            else if (field.GetValue(c) is IList list) foreach (var v in values) list.Add(v);
            else field.SetValue(c, values[0]);
            // The field is set on one component only, even if others on the object also have it.
            return;
        }
        // Reached when no component on the object has the field, for example when the wire comes
        // before the line that adds the owner's component.
        Debug.LogWarning("No inspector field " + owner);
    }
}
