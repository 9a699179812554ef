using System;
using System.Collections.Generic;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types;
using JALNOBEX.Recording.Manager;
using Xunit;

namespace JALNOBEX.Tests.Recording
{
    public class KeyFrameDilutionFilterTests
    {
        [Theory]
        [InlineData(2, new[] { 2, 5 })]
        [InlineData(0, new[] { 0, 1, 2, 3, 4, 5, 6 })]
        public void OnlyOneKeyFrameInEveryGroupPassesAndNonKeyFramesNever(int skip, int[] passingKeyFrames)
        {
            var passed = new List<int>();
            var filter = new KeyFrameDilutionFilter(skip);
            filter.SetTermination(frame => passed.Add(frame.SourceId));

            for (int i = 0; i < 7; i++)
            {
                filter.Process(new Frame { Type = FrameType.P, SourceId = 100 + i });
                filter.Process(new Frame { Type = FrameType.I, SourceId = i });
            }

            Assert.Equal(passingKeyFrames, passed);
        }
    }
}
