/*
 * Checks the JSON-backed readers for doors, dialogue, level spawns, revive points and pickups
 * against the test data, and checks that bought revive coins persist. An unknown id is expected to
 * give null, and a position that is null in the data is expected to come back as
 * Vector3.negativeInfinity.
 */
using UnityEngine;
using Xunit;

public class DataTests : Play
{
    [Fact]
    public void DoorsReadPositionsAndNullCamera()
    {
        DoorConfigInfo first = DoorJsonParser.GetDoorConfigInfo(1), second = DoorJsonParser.GetDoorConfigInfo(2);
        Assert.Equal(new Vector3(42, -26), first.playerPos);
        Assert.Equal(new Vector3(42, -20, -10), first.cameraPos);
        Assert.Equal(1, first.lv);
        Assert.Equal(Vector3.negativeInfinity, second.cameraPos);
        Assert.Null(DoorJsonParser.FindJsonObjById(99));
    }

    [Fact]
    public void TalkReadsContentById()
    {
        Assert.StartsWith("A raindrop has fallen", JsonTalk.GetJson(1).contenttalk);
        Assert.Null(JsonTalk.JsonParse(99));
    }

    [Fact]
    public void LevelConfigSplitsOnTheFullWidthComma()
    {
        GoPosInfo[] spawns = LvConfigJsonParser.GetLvGoConfig(1).ToArray();
        Assert.Equal(new[] { 3, 1, 4, 2, 6, 5 }, System.Array.ConvertAll(spawns, s => s.id));
        Assert.Equal(new Vector3(20, -26), spawns[0].pos);
        Assert.Equal(new Vector3(0, -26), LvConfigJsonParser.GetRevivePosConfig(1)[0]);
        Assert.Equal(4, LvConfigJsonParser.GetRevivePosConfig(1).Count);
    }

    [Fact]
    public void GoodsMarkANullHeartAsNegativeInfinity()
    {
        var goods = LvConfigJsonParser.GetGoodsInfo();
        Assert.Equal(new Vector3(12, -25), goods[0].reviveCoin);
        Assert.Equal(Vector3.negativeInfinity, goods[0].life);
        Assert.Equal(new Vector3(48, -25), goods[1].life);
    }

    [Fact]
    public void StoragerGrantsUsesAndSavesCoins()
    {
        Storager.BuyReviveCoin(25);
        Storager.BuyReviveCoin(10);
        Storager.UseReviveCoin();
        // 25 plus 10 bought, minus the 1 used, gives 34.
        Assert.Equal(34, Storager.GetResidueReviveCoinValue());
        // Load replaces the in-memory dictionary with what is on disk, so the second check passes
        // only if the coin changes were already written out.
        PlayerPrefs.Load();
        Assert.Equal(34, Storager.GetResidueReviveCoinValue());
    }
}
