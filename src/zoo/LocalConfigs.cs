/*
 * Turns TextAsset bytes loaded from Resources into config records: LoadConfig decodes consecutive
 * TDR records and hands each one to the callback as soon as it is read, while LoadPbConfig
 * deserializes one protobuf message in a single call. Neither method keeps any state between
 * calls.
 */
using System;
using System.IO;
using ProtoBuf;
using UnityEngine;
using tsf4g_tdr_csharp;

namespace zoo
{
    /// <summary>
    /// Reads the config tables under Resources: TDR tables record after record, protobuf tables as one
    /// *_ARRAY message. A missing table gives no records, or null.
    /// </summary>
    public static class LocalConfigs
    {
        public static void LoadConfig<T>(string name, Action<object> callback) where T : tsf4g_csharp_interface, new()
        {
            TextAsset asset = Resources.Load<TextAsset>(name);
            if (asset == null)
            {
                Debug.LogWarning("config not found: " + name);
                return;
            }
            byte[] data = asset.bytes;
            // The buffer spans the asset's full length, and each successful load moves past one
            // record, so the loop ends when getLeftSize reaches 0.
            TdrReadBuf buf = new TdrReadBuf(ref data, data.Length);
            while (buf.getLeftSize() > 0)
            {
                T record = new T();
                // A bad record ends the load: records already passed to the callback stay
                // delivered, and all later ones are dropped.
                if (record.load(ref buf, 0) != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    Debug.LogWarning("bad record in config " + name);
                    return;
                }
                callback(record);
            }
        }

        public static T LoadPbConfig<T>(string name)
        {
            TextAsset asset = Resources.Load<TextAsset>(name);
            if (asset == null)
            {
                Debug.LogWarning("config not found: " + name);
                return default(T);
            }
            using (MemoryStream ms = new MemoryStream(asset.bytes))
            {
                return Serializer.Deserialize<T>(ms);
            }
        }
    }
}
