using System;

namespace Eve.Data
{
    /// <summary>
    /// Defines a vector type, which can either be used to define a point in 3D space or an actual 3D vector
    /// </summary>
    public class Vector
    {
        /// <summary>
        /// Always exactly three components; no constructor or setter changes the length.
        /// </summary>
        double[] v = new double[3];

        /// <summary>
        /// Create a new vector initialized to (0.0, 0.0, 0.0)
        /// </summary>
        public Vector()
        {
        }

        /// <summary>
        /// Create a new vector
        /// </summary>
        /// <param name="x">The x value</param>
        /// <param name="y">The y value</param>
        /// <param name="z">The z value</param>
        public Vector(double x, double y, double z)
        {
            v[0] = x;
            v[1] = y;
            v[2] = z;
        }

        /// <summary>
        /// Copies the first three elements; a shorter array throws, extra elements are ignored, and
        /// later changes to the source do not affect this vector.
        /// </summary>
        public Vector(double[] v)
        {
            for (int i = 0; i < 3; i++)
                this.v[i] = v[i];
        }

        /// <summary>
        /// Get or set values in terms of indices
        /// </summary>
        /// <param name="index">Vector index</param>
        /// <returns>Value located at the specified index</returns>
        public double this[int index]
        {
            // Only 0, 1 and 2 are valid; any other index throws.
            get { return this.v[index]; }
            set { this.v[index] = value; }
        }

        /// <summary>
        /// Get or set the x value
        /// </summary>
        public double x
        {
            get { return v[0]; }
            set { v[0] = value; }
        }

        /// <summary>
        /// Get or set the y value
        /// </summary>
        public double y
        {
            get { return v[1]; }
            set { v[1] = value; }
        }

        /// <summary>
        /// Get or set the z value
        /// </summary>
        public double z
        {
            get { return v[2]; }
            set { v[2] = value; }
        }

        /// <summary>
        /// Return the length of the vector
        /// </summary>
        public double Length
        {
            get { return Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]); }
        }

        /// <summary>
        /// Return the normalized vector
        /// </summary>
        public Vector Unit
        {
            get
            {
                double d = Length;
                // A zero-length vector returns (0, 0, 0) rather than dividing by zero, which would
                // give NaN components.
                if (d == 0) return new Vector();
                // For example (3, 0, 4) has length 5 and gives (0.6, 0, 0.8).
                return new Vector(v[0] / d, v[1] / d, v[2] / d);
            }
        }

        /// <summary>
        /// Returns the internal array itself, not a copy, so writing to it changes this vector. A
        /// null Vector converts to null.
        /// </summary>
        public static implicit operator double [](Vector v)
        {
            if (v == null)
                return null;
            return v.v;
        }

        /// <summary>
        /// Operators always return a new Vector and leave both operands unchanged; a null operand
        /// throws.
        /// </summary>
        public static Vector operator +(Vector v1, Vector v2)
        {
            return new Vector(v1.x + v2.x, v1.y + v2.y, v1.z + v2.z);
        }

        public static Vector operator -(Vector v1, Vector v2)
        {
            return new Vector(v1.x - v2.x, v1.y - v2.y, v1.z - v2.z);
        }

        public static Vector operator *(Vector v, double s)
        {
            return new Vector(v.x * s, v.y * s, v.z * s);
        }

        public static Vector operator *(double s, Vector v)
        {
            return new Vector(v.x * s, v.y * s, v.z * s);
        }

        /// <summary>
        /// Return the dot product of two vectors
        /// </summary>
        /// <param name="o">The other vector</param>
        /// <returns>The dot product of the two vectors</returns>
        public double Dot (Vector o)
        {
            return v[0] * o[0] + v[1] * o[1] + v[2] * o[2];
        }

        /// <summary>
        /// Return the cross product of two vectors
        /// </summary>
        /// <param name="u">The other vector</param>
        /// <returns>The cross product of the two vectors</returns>
        public Vector Cross (Vector u)
        {
            // Right-handed order: (1, 0, 0) crossed with (0, 1, 0) gives (0, 0, 1).
            return new Vector(this[1] * u[2] - this[2] * u[1],
                              this[2] * u[0] - this[0] * u[2],
                              this[0] * u[1] - this[1] * u[0]);
        }
    }
}
