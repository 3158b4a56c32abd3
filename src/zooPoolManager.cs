/*
 * Loads visual-effect, HUD, fruit, random-item and pet-choice prefabs from Resources in Init, then
 * hands out instances through Spawn in the Create methods. zooGame's Awake creates the single
 * instance and calls Init, which must run before any Create call because the prefab fields stay
 * null until then. Init registers explicit pools only for the crush effect (10), the HUD (30) and
 * the ray bubble (3); the other prefabs are spawned without a CreatePool call here. The numbered
 * dictionaries are keyed from 1 upward, matching the resource file names.
 */
using UnityEngine;
using System.Collections.Generic;
using zoo;

/// <summary>
/// ObjectPool manager.
/// <para>Include all game object pools </para>
/// </summary>
public class zooPoolManager {

    #region prefabs

    /// <summary>
    /// Each field stays null until Init assigns it, and every Create method that uses it depends on
    /// that.
    /// </summary>
    private GameObject CrushEffectPrefab;
    private GameObject ChessHintPrefab;
    private GameObject ShockwaveBuffHorizontalPrefab;
    private GameObject ShockwaveBuffVerticlePrefab;
    private GameObject HurricanCrushPrefab;
    private GameObject GasBuffPrefab;
    private GameObject HurricanPrefab;
    private GameObject SpecialChessCrushPrefab;
    private GameObject ShockwaveHorizontalPrefab;
    private GameObject ShockwaveVerticlePrefab;
    private GameObject ShockwaveCrossPrefab;
    private GameObject ShockwaveThickPrefab;
    private GameObject ShockwaveCreatePrefab;
    private GameObject HudPrefab;
    private GameObject RayBubblePrefab;
    private GameObject IceCrushPrefab;
    private GameObject BoxCrushPrefab;
    private GameObject GasLinePrefab;
    private GameObject GasWaitingPrefab;
    private GameObject GasCrushingPrefab;


    /// <summary>
    /// The keys are 1-based and equal the numeric resource name, for example key 3 loads
    /// "Prefabs/Fruite/3".
    /// </summary>
    private readonly Dictionary<int, GameObject> FruitPrefabs = new Dictionary<int, GameObject>();
    private readonly Dictionary<int, GameObject> RandomItemPrefabs = new Dictionary<int, GameObject>();
    private readonly Dictionary<int, GameObject> ChoosePetItemPrefabs = new Dictionary<int, GameObject>();

    #endregion

    /// <summary>
    /// Runs once: a second call would throw, because the dictionaries already hold these keys.
    /// </summary>
    public void Init() {
        #region prefab

        CrushEffectPrefab = Resources.Load<GameObject>("FX/ChessCrush");
        HurricanCrushPrefab = Resources.Load<GameObject>("FX/HurricanCrush");
        ChessHintPrefab = Resources.Load<GameObject>("FX/ChessHint");
        ShockwaveBuffHorizontalPrefab = Resources.Load<GameObject>("FX/ShockwaveBuffHorizontal");
        ShockwaveBuffVerticlePrefab = Resources.Load<GameObject>("FX/ShockwaveBuffVerticle");
        GasBuffPrefab = Resources.Load<GameObject>("FX/GasChessBuff");
        HurricanPrefab = Resources.Load<GameObject>("FX/HurricanBuff");
        SpecialChessCrushPrefab = Resources.Load<GameObject>("FX/SpecialChessCrush");
        ShockwaveHorizontalPrefab = Resources.Load<GameObject>("FX/ShockwaveHorizontal");
        ShockwaveVerticlePrefab = Resources.Load<GameObject>("FX/ShockwaveVerticle");
        ShockwaveCrossPrefab = Resources.Load<GameObject>("FX/ShockwaveCross");
        ShockwaveThickPrefab = Resources.Load<GameObject>("FX/ShockwaveThick");
        ShockwaveCreatePrefab = Resources.Load<GameObject>("FX/ShockwaveCreate");
        IceCrushPrefab = Resources.Load<GameObject>("FX/IceCrush");
        BoxCrushPrefab = Resources.Load<GameObject>("FX/BoxCrush");
        HudPrefab = Resources.Load<GameObject>("Prefabs/Hud");
        RayBubblePrefab = Resources.Load<GameObject>("FX/RayBubble");
        GasLinePrefab = Resources.Load<GameObject>("FX/GasLine");
        GasWaitingPrefab = Resources.Load<GameObject>("FX/GasWaiting");
        GasCrushingPrefab = Resources.Load<GameObject>("FX/GasCrushing");

        ObjectPool.CreatePool(CrushEffectPrefab, 10);
        ObjectPool.CreatePool(HudPrefab, 30);
        ObjectPool.CreatePool(RayBubblePrefab, 3);


        // The loop stops before 15, so the fruit keys are 1 through 14.
        for (int i = 1; i < 15; i++) {
            FruitPrefabs.Add(i, Resources.Load<GameObject>("Prefabs/Fruite/" + i));
        }

        // Random items use keys 1 through 23 inclusive, and pet-choice items below use keys 1
        // through 12.
        for (int i = 1; i <= 23; i++) {
            RandomItemPrefabs.Add(i, Resources.Load<GameObject>("Prefabs/RandomItem/" + i));
        }
        for (int i = 1; i <= 12; i++) {
            ChoosePetItemPrefabs.Add(i, Resources.Load<GameObject>("Prefabs/ChangePet/" + i));
        }

        #endregion

    }

    public GameObject CreateCrushEffect() {
        return CrushEffectPrefab.Spawn();
    }

    public GameObject CreateChessHint() {
        return ChessHintPrefab.Spawn();
    }

    /// <summary>
    /// Handles only the horizontal and vertical shockwave and the hurricane; every other attribute,
    /// gas included, returns null (gas has CreateGasChessBuff).
    /// </summary>
    public GameObject CreateSpecialBuff(MovingChessAttr attr) {
        if (attr == MovingChessAttr.CT_SpecialHorizontalShockWave) {
            return ShockwaveBuffHorizontalPrefab.Spawn();
        } else if (attr == MovingChessAttr.CT_SpecialVerticalShockWave) {
            return ShockwaveBuffVerticlePrefab.Spawn();
        } else if (attr == MovingChessAttr.CT_SpecialHurricane) {
            return HurricanPrefab.Spawn();
        }
        return null;
    }

    /// <summary>
    /// Only the two shockwave directions have prefabs; every other attribute returns null.
    /// </summary>
    public GameObject CreateShockwave(MovingChessAttr attr) {
        if (attr == MovingChessAttr.CT_SpecialHorizontalShockWave) {
            return ShockwaveHorizontalPrefab.Spawn();
        } else if (attr == MovingChessAttr.CT_SpecialVerticalShockWave) {
            return ShockwaveVerticlePrefab.Spawn();
        }
        return null;
    }

    public GameObject CreateShockwaveCross() {
        return ShockwaveCrossPrefab.Spawn();
    }

    public GameObject CreateShockwaveThick() {
        return ShockwaveThickPrefab.Spawn();
    }

    public GameObject CreateSpecialChessCrushEffect() {
        return SpecialChessCrushPrefab.Spawn();
    }

    public GameObject CreateHud() {
        return HudPrefab.Spawn();
    }

    /// <summary>
    /// There is no range check, so a level outside 1..14 (for example 15) throws
    /// KeyNotFoundException.
    /// </summary>
    public GameObject CreateFruit(uint fruitLevel2) {
        var fruitHandle = FruitPrefabs[(int)fruitLevel2];
        return fruitHandle.Spawn();
    }

    /// <summary>
    /// Valid ids are 1..Count because the keys are contiguous from 1; with 23 entries, 0 and 24
    /// return null.
    /// </summary>
    public GameObject CreateRandomItem(uint itemId) {
        if (itemId < 1 || itemId > RandomItemPrefabs.Count) {
            return null;
        }

        var itemHandle = RandomItemPrefabs[(int)itemId];
        return itemHandle.Spawn();
    }

    public GameObject CreateChoosePetItem(uint itemId) {
        if (itemId < 1 || itemId > ChoosePetItemPrefabs.Count) {
            return null;
        }

        var itemHandle = ChoosePetItemPrefabs[(int)itemId];
        return itemHandle.Spawn();
    }

    /// <summary>
    /// Loads from Resources on every call instead of caching the prefab like the others.
    /// </summary>
    public GameObject CreateFruitDisplay(uint fruitLevel2) {
        var fruitHandle = Resources.Load<GameObject>("Prefabs/FruiteDisplay/" + (int)fruitLevel2);
        return fruitHandle.Spawn();
    }

    public GameObject CreateRayBubble() {
        return RayBubblePrefab.Spawn();
    }

    /// <summary>
    /// Also loaded per call; there is no cached field for this prefab.
    /// </summary>
    public GameObject CreateBallonFly() {
        var handle = Resources.Load<GameObject>("FX/BallonFly");
        return handle.Spawn();
    }

    public GameObject CreateIceCrush() {
        return IceCrushPrefab.Spawn();
    }

    public GameObject CreateBoxCrush() {
        return BoxCrushPrefab.Spawn();
    }

    public GameObject CreateGasLine() {
        return GasLinePrefab.Spawn();
    }

    public GameObject CreateGasChessBuff() {
        return GasBuffPrefab.Spawn();
    }

    public GameObject CreateGasWaiting() {
        return GasWaitingPrefab.Spawn();
    }

    public GameObject CreateGasCrushing() {
        return GasCrushingPrefab.Spawn();
    }

    public GameObject CreateHurricanCrush() {
        return HurricanCrushPrefab.Spawn();
    }

    public GameObject CreateShockwaveCreate() {
        return ShockwaveCreatePrefab.Spawn();
    }
}
