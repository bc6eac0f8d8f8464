/*
 * Tests three building blocks without the menus: the object pool's put, get and clear cycle, the
 * frame-driven Timer, and reading files through a jar-style asset path from a plain folder and
 * from inside a zip.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;
using Xunit;

public class BuildRulesTests : GameTest
{
    [Fact]
    public void PoolGivesBackAPutObjectByItsPoolNameActiveAndClearDestroysIt()
    {
        GameObject poolGo = new GameObject("pool");
        PoolManager pool = poolGo.AddComponent<PoolManager>();
        PoolManager.GetIns().Init();
        GameObject coin = new GameObject("coin(Clone)");

        // Put deactivates the object and re-parents it under the pool, and a Get for a name never
        // put returns null.
        pool.Put("coin", coin);
        Assert.False(coin.activeSelf);
        Assert.Same(poolGo.transform, coin.transform.parent);
        Assert.Null(pool.Get("star"));

        // Get reactivates the object and removes it from the pool, so a second Get for the same
        // name returns null.
        PoolGo got = pool.Get("coin");
        Assert.Same(coin, got.go);
        Assert.True(coin.activeSelf);
        Assert.Null(pool.Get("coin"));

        pool.Put("coin", coin);
        pool.Clear();
        // Unity's overloaded == reports a destroyed object as null, which is why this uses == and
        // not Assert.Null.
        Assert.True(coin == null);
        Assert.Null(pool.Get("coin"));
    }

    [Fact]
    public void TimerIsOkAfterItsSecondsOfGameTimeUntilStoppedOrReset()
    {
        Timer timer = new Timer();
        timer.Start(1f);
        // Not OK after 29 frames but OK after 30, so one second of timer time equals 30 stepped
        // frames.
        Frames(29);
        Assert.False(timer.IsOK());
        Frames(1);
        Assert.True(timer.IsOK());

        timer.Reset();
        Assert.False(timer.IsOK());
        Frames(30);
        Assert.True(timer.IsOK());
        timer.Stop();
        Assert.False(timer.IsOK());

        timer.Start(5f);
        timer.SetTimeOK();
        Assert.True(timer.IsOK());
    }

    [Fact]
    public void LevelFileIsReadFromTheAssetsPathLittleEndian()
    {
        Directory.CreateDirectory(Path.Combine(dataDir, "assets"));
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        // BinaryWriter writes little-endian: one byte, a one-byte bool, two 4-byte ints and a
        // 4-byte float, 14 bytes that IoBuffer must read back in the same order.
        w.Write((byte)3); w.Write(true); w.Write(12); w.Write(-7); w.Write(1.5f);
        File.WriteAllBytes(Path.Combine(dataDir, "assets", "scn3"), ms.ToArray());
        File.WriteAllText(Path.Combine(dataDir, "assets", "tips.txt"), "第一行\r\n二");
        string readPath = "jar:file://" + dataDir + "!/assets/";

        IoBuffer buf = new IoBuffer();
        buf.PutBytes(FileHelper.ReadBytesFromFile(readPath + "scn3"));
        Assert.Equal(3, buf.GetByte());
        Assert.True(buf.GetBool());
        Assert.Equal(12, buf.GetInt());
        Assert.Equal(-7, buf.GetInt());
        Assert.Equal(1.5f, buf.GetFloat());

        // The two-argument overload returns the file as text with its CRLF kept, and both
        // overloads return null for a missing file.
        Assert.Equal("第一行\r\n二", FileHelper.ReadBytesFromFile(readPath + "tips.txt", 0));
        Assert.Null(FileHelper.ReadBytesFromFile(readPath + "scn9"));
        Assert.Null(FileHelper.ReadBytesFromFile(readPath + "scn9", 0));

        // on the device the assets are inside the installed package (a zip)
        string apk = Path.Combine(dataDir, "game.apk");
        // includeBaseDirectory is true, so entries are stored under assets/, where the path after
        // !/ finds them.
        ZipFile.CreateFromDirectory(Path.Combine(dataDir, "assets"), apk, CompressionLevel.Optimal, true);
        Assert.Equal(ms.ToArray(), FileHelper.ReadBytesFromFile("jar:file://" + apk + "!/assets/scn3"));
        Assert.Null(FileHelper.ReadBytesFromFile("jar:file://" + apk + "!/assets/scn9"));
    }
}
