using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class ResourceManagerTests : IDisposable
{
    private readonly List<string> mFiles = new List<string>();

    private string TempFile(string text)
    {
        var path = Path.Combine(Path.GetTempPath(), "zoo-res-" + Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllText(path, text);
        mFiles.Add(path);
        return path;
    }

    public void Dispose()
    {
        mFiles.ForEach(File.Delete);
    }

    private static void PumpUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            ResourceManager.Instance.Update();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void FetchedFileIsRetainedAsText()
    {
        var path = TempFile("level data");
        WWWRequestHandle done = null;
        var handle = ResourceManager.Instance.RequestWWW(new Uri(path).AbsoluteUri, h => done = h, h => Assert.Fail(h.error));
        PumpUntil(() => done != null);
        Assert.Same(handle, done);
        Assert.True(handle.IsDone);
        Assert.Equal("level data", handle.RetainAsText());
        handle.Release();
    }

    [Fact]
    public void AbortedQueuedRequestIsNeverCalledBack()
    {
        bool firstDone = false, abortedCalled = false;
        ResourceManager.Instance.RequestWWW(new Uri(TempFile("first")).AbsoluteUri, h => firstDone = true, h => firstDone = true);
        var queued = ResourceManager.Instance.RequestWWW(new Uri(TempFile("second")).AbsoluteUri, h => abortedCalled = true, h => abortedCalled = true);
        ResourceManager.Instance.Update();
        queued.Abort();
        PumpUntil(() => firstDone);
        for (int i = 0; i < 5; i++) ResourceManager.Instance.Update();
        Assert.True(firstDone);
        Assert.False(abortedCalled);
        Assert.False(queued.IsDone);
    }
}
