/*
 * Static helpers for the screens and the board: creating objects and finding children, tinting
 * NGUI widgets, building sprite names, sending sound events, collection and byte helpers, one
 * shared random source, reading the clock, and DES for the save text. Board and UI positions
 * convert through screen space, between zooGame's main camera and the camera under the UIRoot.
 * EncryptDES and DecryptDES both get their DES from CreateDES, so a text decrypts only with a key
 * that matches the encrypting one in its first eight characters after padding.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using cspb;
using zoo;

/// <summary>
/// Helpers shared by the screens and the board: objects and children, widgets, sprite names, sounds,
/// time, random numbers and the save file's DES.
/// </summary>
public static class ZooUtils
{
    /// <summary>
    /// The whole process shares this one generator. Random() locks it because System.Random is not
    /// thread safe, and concurrent Next calls can corrupt its state.
    /// </summary>
    private static readonly System.Random sRandom = new System.Random();

    #region objects

    public static GameObject GetInstance(string path)
    {
        return UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path));
    }

    public static void AttachParent(this GameObject child, GameObject parent)
    {
        // Setting parent directly keeps the child's world placement. The local position and scale
        // are then reset to put the child at the parent's origin at unit scale, and rotation stays
        // as it was.
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = new Vector3(1, 1, 1);
    }

    public static void RemoveChildren(GameObject parent)
    {
        foreach (Transform child in parent.transform)
        {
            UnityEngine.Object.DestroyImmediate(child.gameObject);
        }
    }

    /// <summary>
    /// A descendant by name, searched depth first.
    /// </summary>
    public static GameObject FindChild(GameObject parent, string name)
    {
        // The search is depth first in child order: each child's name is checked before its
        // subtree, and a whole subtree is searched before the next sibling. With children A (which
        // holds X named n) and B (named n), the result is X.
        foreach (Transform child in parent.transform)
        {
            if (child.gameObject.name == name)
            {
                return child.gameObject;
            }
            GameObject found = FindChild(child.gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        Transform direct = parent.transform.Find(name);
        return direct == null ? null : direct.gameObject;
    }

    public static void MoveZ(Transform transform, float z)
    {
        Vector3 pos = transform.localPosition;
        pos.z = z;
        transform.localPosition = pos;
    }

    /// <summary>
    /// Effects draw above everything else on the board.
    /// </summary>
    public static void UpToEffectLayer(GameObject go)
    {
        MoveZ(go.transform, zooConst.SortingOrders.AboveAll);
    }

    /// <summary>
    /// On a reversed board (pieces fall upwards) the piece is drawn upside down.
    /// </summary>
    public static void ReverseIfNeed(GameObject go)
    {
        if (zooGame.Reverse)
        {
            go.transform.localRotation = Quaternion.Euler(0, 0, 180);
        }
    }

    /// <summary>
    /// A board position as the UI places it: the screen point the game's camera sees it at, through the UI camera.
    /// </summary>
    public static Vector3 ToNGUIPos(Vector3 pos)
    {
        return GetUICamera().ScreenToWorldPoint(zooGame.Instance.MainCamera.WorldToScreenPoint(pos));
    }

    public static Vector3 ToGamePos(Vector3 pos)
    {
        return zooGame.Instance.MainCamera.ScreenToWorldPoint(GetUICamera().WorldToScreenPoint(pos));
    }

    private static Camera GetUICamera()
    {
        // The lookup runs on every call and takes the first UIRoot in the scene and the first
        // Camera on it or under it.
        return UnityEngine.Object.FindObjectOfType<UIRoot>().GetComponentInChildren<Camera>();
    }

    public static void EnableObjectBoxCollider(GameObject go, bool enable)
    {
        BoxCollider collider = go.GetComponent<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = enable;
        }
    }

    #endregion

    #region widgets

    public static void MarkGrey(UISprite sprite)
    {
        sprite.color = Color.gray;
    }

    public static void MarkHighlight(UISprite sprite)
    {
        sprite.color = Color.white;
    }

    public static void MarkDisable(UIWidget widget)
    {
        // Grey alone would still take touches, so the BoxCollider is also turned off to stop
        // input; MarkEnable undoes both steps.
        widget.color = Color.gray;
        EnableObjectBoxCollider(widget.gameObject, false);
    }

    public static void MarkEnable(UIWidget widget)
    {
        widget.color = Color.white;
        EnableObjectBoxCollider(widget.gameObject, true);
    }

    public static void EnableAnimator(UILabel label)
    {
        Animator animator = label.GetComponent<Animator>();
        if (animator != null) animator.enabled = true;
    }

    public static void DisableAnimator(UILabel label)
    {
        Animator animator = label.GetComponent<Animator>();
        if (animator != null) animator.enabled = false;
    }

    /// <summary>
    /// Sizes come from the sprite's atlas, which this build does not have: the widget keeps its size.
    /// </summary>
    public static void FitSpriteHeight(UISprite sprite)
    {
    }

    public static void InitStageText(UILabel label, int stage)
    {
        label.text = "第" + stage + "关";
    }

    public static void InitNpcSprite(UISprite sprite)
    {
        sprite.spriteName = "npc" + zooGame.Instance.CurrentPlayer.CurrentNpcId;
    }

    public static void InitPetSprite(UISprite sprite)
    {
        Pet pet = Pet.GetCurrentPet();
        // With no current pet the default free pet's sprite is used, so the sprite name is always
        // set.
        sprite.spriteName = ToPetSpriteName(pet == null ? Pet.DEFAULT_FREE_PET : pet.PetId);
    }

    public static void InitPetHeadSprite(UISprite sprite)
    {
        Pet pet = Pet.GetCurrentPet();
        sprite.spriteName = ToPetHeadSpriteName(pet == null ? Pet.DEFAULT_FREE_PET : pet.PetId);
    }

    /// <summary>
    /// The id is appended as text to a prefix, so 3 gives "pet3". The head, fead and full variants
    /// below use their own prefixes in the same way.
    /// </summary>
    public static string ToPetSpriteName(object petId)
    {
        return "pet" + petId;
    }

    public static string ToPetHeadSpriteName(int petId)
    {
        return "pethead" + petId;
    }

    public static string ToPetFeadSpriteName(int petId)
    {
        return "petfead" + petId;
    }

    public static string ToPetFullSpriteName(int petId)
    {
        return "petfull" + petId;
    }

    #endregion

    #region sounds

    public static void PlayOk()
    {
        // The sound is requested through the PlaySound event, not played here. The four Play
        // helpers differ only in the VoiceType they fire.
        zooGame.Instance.EventManager.SoundEvents.PlaySound.Fire(VoiceType.UI_comfirm);
    }

    public static void PlayCancel()
    {
        zooGame.Instance.EventManager.SoundEvents.PlaySound.Fire(VoiceType.UI_cancel);
    }

    public static void PlayPopup()
    {
        zooGame.Instance.EventManager.SoundEvents.PlaySound.Fire(VoiceType.UI_normalpopup);
    }

    public static void PlaySwitch()
    {
        zooGame.Instance.EventManager.SoundEvents.PlaySound.Fire(VoiceType.UI_touch);
    }

    #endregion

    #region data

    public static bool IsListEmpty(object list)
    {
        // A null argument, or anything that is not an ICollection, counts as empty, and so does a
        // collection whose Count is 0.
        ICollection collection = list as ICollection;
        return collection == null || collection.Count == 0;
    }

    /// <summary>
    /// A fixed-size C string: the text before the first 0 byte.
    /// </summary>
    public static string BytesToString(byte[] bytes)
    {
        if (bytes == null)
        {
            return string.Empty;
        }
        // IndexOf gives -1 when there is no 0 byte, and then the whole array is decoded. Bytes
        // {0x41, 0x42, 0, 0x43} decode to "AB".
        int length = Array.IndexOf(bytes, (byte)0);
        return Encoding.UTF8.GetString(bytes, 0, length < 0 ? bytes.Length : length);
    }

    public static PackItemType GetPackItemType(deploy.RANDOMGOODS goods)
    {
        switch (goods.ElementType)
        {
            case ElementType.rPet:
                return PackItemType.Pet;
            case ElementType.rChip:
                // Only rChip needs the chip table. A chip whose ChipType is the experience card
                // kind maps to ExpChip; any other chip, or a SubId missing from the table, maps to
                // PetChip. ElementType values with no case, such as 4, give None.
                deploy.CHIP chip = GameConfig.Instance.GetChipConfig.GetChipData(goods.SubId);
                return chip != null && chip.ChipType == (int)PetChipType.PET_CHIP_TYPE_EXP_CARD ? PackItemType.ExpChip : PackItemType.PetChip;
            case ElementType.rDiamond:
                return PackItemType.Diamond;
            case ElementType.rGold:
                return PackItemType.Gold;
            case ElementType.rFlower:
                return PackItemType.Flower;
            case ElementType.rItem:
                return PackItemType.Item;
        }
        return PackItemType.None;
    }

    public static int Random()
    {
        lock (sRandom)
        {
            return sRandom.Next();
        }
    }

    public static bool HasNetwork()
    {
        // NotReachable is the only state ruled out, so a true result means some network is
        // available, not that any server answers.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>
    /// Seconds since 1970 of the local clock, read as if it were UTC.
    /// </summary>
    public static long GetCurrentTimeSecondsIgnoreTimeZone()
    {
        // Local time is subtracted from a 1970 date with no time zone. On a clock at UTC+8 the
        // result is 28800 seconds ahead of Unix time.
        return (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    #endregion

    #region DES

    /// <summary>
    /// The save file's encryption: DES in CBC mode, the key's first eight characters as key and IV,
    /// the result in Base64.
    /// </summary>
    public static string EncryptDES(string text, string key)
    {
        using (DES des = CreateDES(key))
        using (MemoryStream ms = new MemoryStream())
        {
            // The CryptoStream writes its final padded block when it is disposed, so ms.ToArray is
            // read only after the inner using ends; ToArray still works on the closed
            // MemoryStream.
            using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                cs.Write(data, 0, data.Length);
            }
            return Convert.ToBase64String(ms.ToArray());
        }
    }

    public static string DecryptDES(string text, string key)
    {
        using (DES des = CreateDES(key))
        using (MemoryStream ms = new MemoryStream())
        {
            using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write))
            {
                // Whitespace around the text is trimmed before decoding. Text that is not Base64
                // throws FormatException, and a wrong key usually fails the padding check with a
                // CryptographicException.
                byte[] data = Convert.FromBase64String(text.Trim());
                cs.Write(data, 0, data.Length);
            }
            return Encoding.UTF8.GetString(ms.ToArray());
        }
    }

    private static DES CreateDES(string key)
    {
        DES des = DES.Create();
        // The key is padded with '0' or cut to eight characters: "abc" becomes "abc00000" and
        // "abcdefghij" becomes "abcdefgh". Those eight characters must each be one byte in UTF-8,
        // because a DES key must be exactly 8 bytes.
        byte[] keyBytes = Encoding.UTF8.GetBytes(key.PadRight(8, '0').Substring(0, 8));
        des.Key = keyBytes;
        des.IV = keyBytes;
        return des;
    }

    #endregion
}
