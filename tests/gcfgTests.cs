using System;
using System.Linq;
using System.Reflection;
using gcfg;
using grdlic;
using Xunit;

namespace Tests
{
    public class gcfgTests
    {
        static void FillKeysList(string licenses)
        {
            typeof(Guardant).GetMethod("FillKeysList", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { licenses });
        }

        [Theory]
        [InlineData(0, 0)]
        [InlineData(16, 1)]
        [InlineData(20, 2)]
        [InlineData(33, 3)]
        public void SliceAndGlueRoundTripPadsWithZeros(int length, int blocks)
        {
            byte[] data = Enumerable.Range(1, length).Select(i => (byte)i).ToArray();
            var list = Guardant.SliceArray(data);
            Assert.Equal(blocks, list.Count);
            Assert.All(list, b => Assert.Equal(16, b.Length));
            byte[] glued = Guardant.GlueArray(list);
            Assert.Equal(data.Concat(new byte[blocks * 16 - length]), glued);
        }

        [Fact]
        public void FillKeysListReadsKeysProductsAndFeatures()
        {
            FillKeysList(@"{""licenses"": [
                {""isBroken"": 0, ""licenseInfo"": {""licenseId"": 1001, ""products"": [
                    {""number"": ""7"", ""name"": ""Конфигурация"", ""features"": [
                        {""number"": 11, ""name"": ""cfg"", ""restOfLifeTime"": ""30""},
                        {""number"": 12, ""name"": ""master"", ""restOfLifeTime"": ""unlimited""}]}]}},
                {""isBroken"": 0, ""dongleInfo"": {""dongleId"": 2002}},
                {""isBroken"": 1, ""licenseId"": 3003}]}");

            Assert.Equal(new ulong[] { 1001, 2002, 3003 }, Guardant.keys.Select(k => k.KeyNum));
            Assert.Equal(new[] { false, false, true }, Guardant.keys.Select(k => k.IsBroken));
            var p = Guardant.keys[0].Products.Single();
            Assert.Equal("7", p.Number);
            Assert.Equal("Конфигурация", p.Name);
            Assert.Equal(new uint[] { 11, 12 }, p.Features.Select(f => f.featureNumber));
            Assert.Equal("unlimited", p.Features[1].restOfLifeTime);
            Assert.Empty(Guardant.keys[1].Products);
        }

        [Fact]
        public void WithoutDongleEveryCallReportsNotFound()
        {
            FillKeysList(@"{""licenses"": [{""isBroken"": 0, ""dongleInfo"": {""dongleId"": 5}}]}");
            var r = Guardant.GetKeyList();
            Assert.Equal(Guardant.ApiResult.ApiResultEnum.Success, r.r);
            Assert.Equal(Status.DongleNotFound, r.status);
            Assert.Empty(Guardant.keys);

            r = Guardant.GetApiVersion();
            Assert.Equal(Guardant.ApiResult.ApiResultEnum.NotSuccess, r.r);
            Assert.Equal(Status.DongleNotFound, r.status);
            Assert.Equal("", r.s1);

            foreach (var f in new Func<Guardant.ApiResult>[] {
                () => Guardant.ReadMemory(Guardant.cfgFeatureNum, Guardant.memParamCellNum),
                () => Guardant.WriteMemory(Guardant.cfgFeatureNum, Guardant.memParamCellNum, new byte[] { 1 }),
                () => Guardant.CryptData(Guardant.cfgFeatureNum, new byte[20]),
                () => Guardant.DeCryptData(Guardant.cfgFeatureNum, new byte[20]) })
            {
                r = f();
                Assert.Equal(Guardant.ApiResult.ApiResultEnum.NotSuccess, r.r);
                Assert.Equal(Status.DongleNotFound, r.status);
                Assert.Empty(r.b);
            }
        }
    }
}
