using System.Net.Sockets;

namespace DalvaNex
{
    public class Line2DD
    {
        private PointD _startPt;
        private PointD _endPt;

        public PointD StartPt { get => _startPt; set => _startPt = value; }
        public PointD EndPt { get => _endPt; set => _endPt = value; }

        public Line2DD(PointD pt1, PointD pt2)
        {
            _startPt = pt1;
            _endPt = pt2;
        }

        /// <summary>
        /// Расстояние между точками по Х
        /// </summary>
        /// <returns></returns>
        public double Xdistance()
        {
            return this._endPt.X - this._startPt.X;
        }
        /// <summary>
        /// Расстояние между точками по У
        /// </summary>
        /// <returns></returns>
        public double Ydistance()
        {
            return this._endPt.Y - this._startPt.Y;
        }
        /// <summary>
        /// Пересечение прямых
        /// </summary>
        /// <param name="b"></param>
        /// <param name="ptIntersect"></param>
        /// <returns></returns>
        public eLinePosition LineIntersect(Line2DD b, out PointD ptIntersect)
        {
            // Unlike Line2D, the out point defaults to a new PointD when no intersection is
            // returned.
            ptIntersect = new PointD();

            // Denominator for ua and ub are the same, so store this calculation
            double d = (this.Xdistance()) * (b.Ydistance()) - (this.Ydistance()) * (b.Xdistance()); 
            //n_a and n_b are calculated as seperate values for readability
            double na = (this._startPt.Y - b._startPt.Y) * b.Xdistance() - (this._startPt.X - b._startPt.X) * b.Ydistance(); 
            double nb = (this._startPt.Y - b._startPt.Y) * this.Xdistance() - (this._startPt.X - b._startPt.X) * this.Ydistance();

            // Make sure there is not a division by zero - this also indicates that
            // the lines are parallel.
            // If the denominator and n_a are both equal to zero the lines are on top of each
            // other (coincidental).
            if (d == 0 && na == 0)
            {//Либо совпадают (наложены одна на другую)
                return eLinePosition.Collinear;
            }
            else if (d == 0)
            {//Либо паралельны
                return eLinePosition.Parallel;
            }
            // Calculate the intermediate fractional point that the lines potentially intersect.
            double ua = na / d;
            double ub = nb / d;
            // The fractional point will be between 0 and 1 inclusive if the lines
            // intersect.  If the fractional calculation is larger than 1 or smaller
            // than 0 the lines would need to be longer to intersect.
            ptIntersect.X = this._startPt.X + (ua * this.Xdistance());
            ptIntersect.Y = this._startPt.Y + (ua * this.Ydistance());
            // ua measures along this segment and ub along b; IntersectA means the point lies on b
            // but beyond this segment's ends.
            if (ua < 0 || ua > 1)
                if (ub < 0 || ub > 1)
                    return eLinePosition.IntersectOutside;
            if (ub < 0 || ub > 1)
                return eLinePosition.IntersectB;
            if (ua < 0 || ua > 1)
                return eLinePosition.IntersectA;
            return eLinePosition.Intersect;
        }
    }
}
