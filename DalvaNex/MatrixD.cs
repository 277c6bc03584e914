/*
 * Holds a 2D affine transform in double precision as a 3x2 matrix for row vectors, so a point (x,
 * y) maps to (m11 x + m21 y + dx, m12 x + m22 y + dy). Each Rotate, Scale, Shear, Translate or
 * Multiply call builds the combined matrix through the six-argument constructor, which recomputes
 * the IsIdentity and IsInvertible flags. Init then copies that matrix into this instance. Prepend
 * applies the new transform to points before the existing one, and Append applies it after. The
 * point and vector methods apply the accumulated result.
 */
namespace DalvaNex {
    using System.Drawing.Drawing2D;
    using System;

    public sealed class MatrixD {
        private double _m11;
        private double _m12;
        private double _m21;
        private double _m22;
        private double _dx;
        private double _dy;
        /// <summary>
        /// Cached flags that the constructor, Reset and Init keep in step with the six values;
        /// Invert and Multiply read them to skip work.
        /// </summary>
        public bool IsIdentity = true;
        public bool IsInvertible = true;

        private bool Identity() {
            // Uses exact equality, so after Rotate(360) the tiny nonzero sine from rounding leaves
            // this false.
            return _m11 == 1.0 && _m12 == 0.0 && _m21 == 0.0 && _m22 == 1.0 && _dx == 0.0 &&
                   _dy == 0.0;
        }

        private bool Invertible() {
            // A zero determinant means the linear part collapses the plane, and the offsets play
            // no part in the test.
            return _m11 * _m22 - _m12 * _m21 != 0.0;
        }

        private void Init(MatrixD M) {
            this._m11 = M._m11;
            this._m12 = M._m12;
            this._m21 = M._m21;
            this._m22 = M._m22;
            this._dx = M._dx;
            this._dy = M._dy;
            this.IsIdentity = M.IsIdentity;
            this.IsInvertible = M.IsInvertible;
        }

        public double OffsetX => this._dx;

        public double OffsetY => this._dy;

        /// <summary>
        /// Returns a new array in the order m11, m12, m21, m22, dx, dy, so editing it leaves the
        /// matrix unchanged.
        /// </summary>
        public double[] Elements => new[] { _m11, _m12, _m21, _m22, _dx, _dy };

        public MatrixD() {
            Reset();
        }

        public MatrixD(double m11, double m12, double m21, double m22, double dx, double dy) {
            _m11 = m11; _m12 = m12; _m21 = m21;
            _m22 = m22; _dx = dx; _dy = dy;
            IsIdentity = Identity();
            IsInvertible = Invertible();
        }

        public void Reset() {
            _m11 = 1.0;
            _m12 = 0.0;
            _m21 = 0.0;
            _m22 = 1.0;
            _dx = 0.0;
            _dy = 0.0;
            IsIdentity = true;
            IsInvertible = true;
        }

        public MatrixD Clone() {
            // All fields are value types, so the shallow copy is independent of the original.
            return (MatrixD)MemberwiseClone();
        }

        public void Invert() {
            // A singular matrix is left unchanged, and the identity is its own inverse.
            if (!IsInvertible) { return; }
            if (IsIdentity) { return; }
            // The linear part becomes [m22, -m12; -m21, m11] divided by det, and the offset is
            // minus the old offset run through that inverse; for a pure Translate(3, 4) the new
            // offset is (-3, -4).
            double num = _m11 * _m22 - _m12 * _m21;
            MatrixD M = new MatrixD(_m22 / num, -_m12 / num, -_m21 / num, _m11 / num, (_dy * _m21 - _dx * _m22) / num, (_dx * _m12 - _dy * _m11) / num);
            Init(M);
        }

        public void Multiply(MatrixD M) {
            // The short overloads here all pass Prepend.
            Multiply(M, MatrixOrder.Prepend);
        }

        public void Rotate(double a) {
            Rotate(a, MatrixOrder.Prepend);
        }

        public void RotateAt(double a, PointD p) {
            RotateAt(a, p, MatrixOrder.Prepend);
        }

        public void Scale(double sx, double sy) {
            Scale(sx, sy, MatrixOrder.Prepend);
        }

        public void Shear(double sx, double sy) {
            Shear(sx, sy, MatrixOrder.Prepend);
        }

        public void Translate(double sx, double sy) {
            Translate(sx, sy, MatrixOrder.Prepend);
        }


        public void Multiply(MatrixD M, MatrixOrder mo) {
            // Multiplying by the identity changes nothing, and an identity receiver becomes a copy
            // of M, so both cases skip the arithmetic.
            if (M.IsIdentity) { return; }
            if (IsIdentity) {
                Init(M);
                return;
            }
            MatrixD X;
            if (mo == MatrixOrder.Prepend) {
                // Computes M times this: the new rows mix this matrix's rows with M's weights, and
                // M's offset goes through this linear part before this offset is added.
                X = new MatrixD(M._m11 * _m11 + M._m12 * _m21, M._m11 * _m12 + M._m12 * _m22, M._m21 * _m11 +
                    M._m22 * _m21, M._m21 * _m12 + M._m22 * _m22, M._dx * _m11 + M._dy * _m21 + _dx, M._dx * _m12 +
                        M._dy * _m22 + _dy);
            } else {
                // Computes this times M, so M acts on the output of this transform.
                X = new MatrixD(_m11 * M._m11 + _m12 * M._m21, _m11 * M._m12 + _m12 * M._m22, _m21 * M._m11 +
                    _m22 * M._m21, _m21 * M._m12 + _m22 * M._m22, _dx * M._m11 + _dy * M._m21 + M._dx, _dx * M._m12 +
                        _dy * M._m22 + M._dy);
            }
            Init(X);
        }


        public void Rotate(double a, MatrixOrder mo) {
            // Angles are in degrees.
            double c = Math.Cos(a * Math.PI / 180d);
            double s = Math.Sin(a * Math.PI / 180d);
            MatrixD X;
            if (mo == MatrixOrder.Prepend) {
                // Prepending mixes the two rows and keeps the offset, because the rotation acts
                // before the translation.
                X = new MatrixD(c * _m11 + s * _m21, c * _m12 + s * _m22, c * _m21 - s * _m11,
                    c * _m22 - s * _m12,  _dx, _dy);
            } else {
                // Appending rotates the columns and the offset together, so the translation is
                // rotated too.
                X = new MatrixD(c * _m11 - s * _m12, s * _m11 + c * _m12, c * _m21 - s * _m22,
                    s * _m21 + c * _m22, _dx * c - _dy * s, _dx * s + _dy * c);
            }
            Init(X);
        }

        public void RotateAt(double a, PointD p, MatrixOrder mo) {
            double c = Math.Cos(a * Math.PI / 180d);
            double s = Math.Sin(a * Math.PI / 180d);
            // This builds a rotation about p, so p maps to itself. With a=90 and p=(1,0), the
            // offset is (1,-1).
            MatrixD X = new MatrixD(c, s, -s, c, p.X - p.X * c + p.Y * s, p.Y - p.X * s - p.Y * c);
            Multiply(X, mo);
        }

        public void Scale(double sx, double sy, MatrixOrder mo) {
            MatrixD X;
            if (mo == MatrixOrder.Prepend) {
                // Prepend scales the rows, so sx and sy act in input space and the offset stays
                // put.
                X = new MatrixD(sx * _m11, sx * _m12, sy * _m21, sy * _m22, _dx, _dy);
            } else {
                // Append scales the columns and the offset.
                X = new MatrixD(sx * _m11, sy * _m12, sx * _m21, sy * _m22, sx * _dx, sy * _dy);
            }
            Init(X);
        }

        public void Shear(double sx, double sy, MatrixOrder mo) {
            MatrixD X;
            if (mo == MatrixOrder.Prepend) {
                // The shear matrix is [1, sy; sx, 1], so prepending adds sy times row two to row
                // one and sx times row one to row two.
                X = new MatrixD(_m11 + sy * _m21, _m12 + sy * _m22, sx * _m11 + _m21, sx * _m12 + _m22, _dx, _dy);
            } else {
                X = new MatrixD(_m11 + sx * _m12, _m11 * sy + _m12, _m21 + _m22 * sx, sy * _m21 + _m22, _dx + _dy * sx,
                    _dx * sy + _dy);
            }
            Init(X);
        }

        public void Translate(double sx, double sy, MatrixOrder mo) {
            MatrixD X;
            if (mo == MatrixOrder.Prepend) {
                // A prepended translation goes through the linear part: after Scale(2, 2),
                // Translate(1, 0) adds (2, 0) to the offset.
                X = new MatrixD(_m11, _m12, _m21, _m22, sx * _m11 + sy * _m21 + _dx, sx * _m12 + sy * _m22 + _dy);
            } else {
                X = new MatrixD(_m11, _m12, _m21, _m22, _dx + sx, _dy + sy);
            }
            Init(X);
        }

        public PointD MultiplyP(PointD p) {
            // Uses _m21 for x and _m12 for y in the same layout as the row-vector formulas in
            // Translate, so results match Multiply.
            return new PointD(_m11 * p.X + _m21 * p.Y + _dx, _m12 * p.X + _m22 * p.Y + _dy);
        }

        public PointD MultiplyV(PointD p) {
            // Leaves out the offset, so directions and differences between points are transformed
            // without translation.
            return new PointD(_m11 * p.X + _m21 * p.Y, _m12 * p.X + _m22 * p.Y);
        }

        public void TransformPoints(PointD[] pts) {
            // Overwrites each element, so the caller's array holds the results.
            for (int i = 0; i < pts.Length; i++) {
                pts[i] = MultiplyP(pts[i]);
            }
        }

        public void TransformVectors(PointD[] pts) {
            for (int i = 0; i < pts.Length; i++) {
                pts[i] = MultiplyV(pts[i]);
            }
        }
    }
}
