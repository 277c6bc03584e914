/*
 * Checks two geometry helpers on an L-shaped pipe in RD coordinates (EPSG:28992). One projects a
 * point onto the polyline and reports how far along it falls; the other finds the pipe end closest
 * to the point, but only within a given radius.
 */
using System.Collections.Generic;
using EllaDex;
using Xunit;
using ZaldeRex;

namespace Tests.EllaDexLibrary
{
    public class PipelineUtilitiesTests
    {
        [Fact]
        public void NearestPointOnAPipeAndItsClosestEnd()
        {
            // An L-shaped pipe, 100 m east then 100 m north.
            var pipe = new List<GeoPointD>
            {
                new GeoPointD(155000, 463000, eCoordinateSystem.EPSG28992),
                new GeoPointD(155100, 463000, eCoordinateSystem.EPSG28992),
                new GeoPointD(155100, 463100, eCoordinateSystem.EPSG28992)
            };
            var p = new GeoPointD(155130, 463040, eCoordinateSystem.EPSG28992);
            // The point lies 30 m east of the north leg, 40 m up it. The nearest point is
            // therefore (155100, 463040), 140 m along the 200 m pipe, which gives a fraction of
            // 0.7.
            var nearest = pipe.NearestPoint(p, out double fraction);
            Assert.Equal(155100, nearest.X, 6);
            Assert.Equal(463040, nearest.Y, 6);
            Assert.Equal(0.7, fraction, 9);
            // The distance comes back in millimetres: 30 m is 30000.
            Assert.Equal(30000, pipe.DistanceToPoint(p), 6);

            // 70 % along the pipe the last point is the closest end; within 40 m (40000 mm) only.
            Assert.True(PipelineUtilities.ClosestNode(pipe, p, out var onPipe, out var end, 40000));
            Assert.Equal(pipe[2], end);
            Assert.False(PipelineUtilities.ClosestNode(pipe, p, out onPipe, out end, 20000));
        }
    }
}
