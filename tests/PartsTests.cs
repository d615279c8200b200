/*
 * Tests the coloring data model through its public members. A TextureInfo parsed by LitJson
 * expands each part's bit mask into pixel coordinates, and a HistoricalObject must survive a
 * LitJson write and read unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using DigitalColoring;
using LitJson;
using Unity.VectorGraphics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class PartsTests
    {
        // Part 1: 3x2 at (10,20), mask 0x31 sets bits 0, 4, 5; part 2: 2x2 at (5,7), mask 0x06 sets bits 1, 2.
        private const string Json = @"{""Name"":""cat"",""TexWidth"":64,""TexHeight"":64,""PartsList"":[
            {""PartId"":1,""ColorId"":2,""PartColor"":{""r"":255,""g"":0,""b"":0,""a"":255},""CenterPoint"":{""x"":11,""y"":20},
             ""PartStartPoint"":{""x"":10,""y"":20},""PartWidth"":3,""PartHeight"":2,""Base64Str"":""MQ==""},
            {""PartId"":5,""ColorId"":3,""PartColor"":{""r"":0,""g"":0,""b"":255,""a"":255},""CenterPoint"":{""x"":5,""y"":7},
             ""PartStartPoint"":{""x"":5,""y"":7},""PartWidth"":2,""PartHeight"":2,""Base64Str"":""Bg==""}]}";

        [Fact]
        public void TextureInfo_ParsesPartMasksOnce_AndClears()
        {
            TextureInfo info = JsonMapper.ToObject<TextureInfo>(Json);
            Assert.Equal(255, info.PartsList[0].PartColor.r);

            // Mask bit i lands at start + (i % width, i / width), in ascending bit order. In the
            // 3-wide part, bit 4 gives (10+1, 20+1) = (11,21) and bit 5 gives (12,21).
            info.ParseParts();
            List<Vec2> first = info.PartsList[0].PixelsVectors;
            Assert.Equal(new[] { new Vec2(10, 20), new Vec2(11, 21), new Vec2(12, 21) }, first);
            Assert.Equal(new[] { new Vec2(6, 7), new Vec2(5, 8) }, info.PartsList[1].PixelsVectors);
            // A second ParseParts must keep the same list instance, so the pixels are parsed only
            // once.
            info.ParseParts();
            Assert.Same(first, info.PartsList[0].PixelsVectors);

            // The lookup matches on PartId only: 2 is the first part's ColorId, yet the result is
            // false.
            Assert.True(info.ContainsPartId(5));
            Assert.False(info.ContainsPartId(2));

            info.PartsList.ForEach(p => p.isColored = true);
            info.ClearHistoricalColored();
            Assert.All(info.PartsList, p => Assert.False(p.isColored));

            List<VectorUtils.Geometry> geometry = new List<VectorUtils.Geometry>();
            info.SetSVGGeometry(geometry);
            Assert.Same(geometry, info.SVGGeometry);

            // ClearParts empties the existing pixel lists in place, which is why the saved
            // reference is now empty. It also resets IsParseParts so a later ParseParts refills
            // them.
            info.ClearParts();
            Assert.Empty(first);
            Assert.False(info.IsParseParts);
        }

        [Fact]
        public void HistoricalObject_StartsWithThreeHints_AndRoundTripsThroughJson()
        {
            HistoricalObject history = new HistoricalObject("animals", "cat", "animals_folder");
            // A new record starts with three hints and an empty coloring list.
            Assert.Equal(3, history.NumberOfPrompts);
            Assert.Empty(history.List_HistoricalColoring);

            history.SetColoringProgress("0.5");
            history.SetNumberOfPrompts(1);
            history.UpdateStorageTime();
            history.List_HistoricalColoring.Add(4);
            history.List_HistoricalColoring.Add(9);

            // Every value set above must come back unchanged, including the timestamp from
            // UpdateStorageTime and the ids 4 and 9.
            HistoricalObject read = JsonMapper.ToObject<HistoricalObject>(JsonMapper.ToJson(history));
            Assert.Equal(new object[] { "animals", "cat", "animals_folder", "0.5", 1, history.StorageTime },
                new object[] { read.AlbumName, read.TextureInfoName, read.TextureInfoFolderName, read.ColoringProgress, read.NumberOfPrompts, read.StorageTime });
            Assert.NotNull(read.StorageTime);
            Assert.Equal(new[] { 4, 9 }, read.List_HistoricalColoring);
        }
    }
}
