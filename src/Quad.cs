/*
 * Builds a flat rectangle in 3D from a center point, a facing normal, an up vector and a size, and
 * keeps it as four textured vertices plus six indices that draw two triangles. The constructor
 * computes the four corners and fills the vertex array once, including the per-vertex normal. The
 * SetSize overloads later recompute the corners around the same Origin and rewrite only positions
 * and texture coordinates. Texture coordinates live in fields, so a sub-rectangle set by one
 * SetSize call is kept by later calls that do not pass one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace WindowsGame1
{
    /// <summary>
    /// This class represents a flat plane in 3D space.  The plane normals are set up in the
    /// counter-clockwise notation.
    /// </summary>
    public class Quad
    {
        /// <summary>
        /// Center of the quad: the corners lie half the height above and below it, and half the
        /// width to either side along Left.
        /// </summary>
        public Vector3 Origin;
        public Vector3 UpperLeft;
        public Vector3 LowerLeft;
        public Vector3 UpperRight;
        public Vector3 LowerRight;
        public Vector3 Normal;
        public Vector3 Up;
        /// <summary>
        /// Cross product of Normal and Up, not normalized, so the quad is exactly width wide only
        /// when Normal and Up are perpendicular unit vectors.
        /// </summary>
        public Vector3 Left;

        /// <summary>
        /// Always four entries in the order lower-left, upper-left, lower-right, upper-right;
        /// Indexes refers to these positions.
        /// </summary>
        public VertexPositionNormalTexture[] Vertices;
        public int[] Indexes;

        /// <summary>
        /// The defaults cover the whole texture, with V growing downward; the five-argument SetSize
        /// replaces all four.
        /// </summary>
        public Vector2 textureUpperLeft = new Vector2(0.0f, 0.0f);
        public Vector2 textureUpperRight = new Vector2(1.0f, 0.0f);
        public Vector2 textureLowerLeft = new Vector2(0.0f, 1.0f);
        public Vector2 textureLowerRight = new Vector2(1.0f, 1.0f);


        /// <summary>
        /// Creates a new quad
        /// </summary>
        /// <param name="origin">Origin of the quad</param>
        /// <param name="normal">Facing direction</param>
        /// <param name="up">Up vector</param>
        /// <param name="width">Width</param>
        /// <param name="height">Height</param>
        public Quad(Vector3 origin, Vector3 normal, Vector3 up, float width, float height)
        {
            Vertices = new VertexPositionNormalTexture[4];
            Indexes = new int[6];

            Origin = origin;
            Normal = normal;
            Up = up;

            // calculate the quad corners
            Left = Vector3.Cross(normal, Up);
            // Example: origin (0,0,0), normal (0,0,1), up (0,1,0), width 4 and height 2 give Left
            // (-1,0,0), upper center (0,1,0), UpperLeft (-2,1,0), UpperRight (2,1,0), LowerLeft
            // (-2,-1,0) and LowerRight (2,-1,0).
            Vector3 uppercenter = (Up * height / 2f) + origin;
            UpperLeft = uppercenter + (Left * width / 2f);
            UpperRight = uppercenter - (Left * width / 2f);
            LowerLeft = UpperLeft - (Up * height);
            LowerRight = UpperRight - (Up * height);

            // Runs after the corners are set because it copies them into the vertices.
            FillVertices();
        }

        /// <summary>
        /// Stores the texture sub-rectangle from topleft to bottomRight in the four texture fields,
        /// then resizes the quad around Origin in the same way as the other overloads.
        /// </summary>
        public void SetSize(float w, float h, SpriteEffects f, Vector2 topleft, Vector2 bottomRight)
        {
            textureUpperLeft = new Vector2(topleft.X, topleft.Y);
            textureUpperRight = new Vector2( bottomRight.X, topleft.Y);
            textureLowerLeft = new Vector2(topleft.X, bottomRight.Y);
            textureLowerRight = new Vector2(bottomRight.X, bottomRight.Y);
            
            Left = Vector3.Cross(Normal, Up);
            Vector3 uppercenter = (Up * h / 2f) + Origin;
            UpperLeft = uppercenter + (Left * w / 2f);
            UpperRight = uppercenter - (Left * w / 2f);
            LowerLeft = UpperLeft - (Up * h);
            LowerRight = UpperRight - (Up * h);

            // A horizontal flip keeps each vertex position but swaps the left and right texture
            // columns, so the left edge samples bottomRight.X and the right edge samples
            // topleft.X.
            if (f == SpriteEffects.FlipHorizontally)
            {
                Vertices[0].Position = LowerLeft;
                Vertices[0].TextureCoordinate = textureLowerRight;

                Vertices[1].Position = UpperLeft;
                Vertices[1].TextureCoordinate = textureUpperRight;

                Vertices[2].Position = LowerRight;
                Vertices[2].TextureCoordinate = textureLowerLeft;

                Vertices[3].Position = UpperRight;
                Vertices[3].TextureCoordinate = textureUpperLeft;
            }
            else
            {
                Vertices[0].Position = LowerLeft;
                Vertices[0].TextureCoordinate = textureLowerLeft;

                Vertices[1].Position = UpperLeft;
                Vertices[1].TextureCoordinate = textureUpperLeft;

                Vertices[2].Position = LowerRight;
                Vertices[2].TextureCoordinate = textureLowerRight;

                Vertices[3].Position = UpperRight;
                Vertices[3].TextureCoordinate = textureUpperRight;
            }
        }


        /// <summary>
        /// Same resize and flip as above, reusing whatever texture coordinates are already stored.
        /// </summary>
        public void SetSize(float w, float h, SpriteEffects f)
        {
                        
            Left = Vector3.Cross(Normal, Up);
            Vector3 uppercenter = (Up * h / 2f) + Origin;
            UpperLeft = uppercenter + (Left * w / 2f);
            UpperRight = uppercenter - (Left * w / 2f);
            LowerLeft = UpperLeft - (Up * h);
            LowerRight = UpperRight - (Up * h);

            if (f == SpriteEffects.FlipHorizontally)
            {
                Vertices[0].Position = LowerLeft;
                Vertices[0].TextureCoordinate = textureLowerRight;

                Vertices[1].Position = UpperLeft;
                Vertices[1].TextureCoordinate = textureUpperRight;

                Vertices[2].Position = LowerRight;
                Vertices[2].TextureCoordinate = textureLowerLeft;

                Vertices[3].Position = UpperRight;
                Vertices[3].TextureCoordinate = textureUpperLeft;
            }
            else
            {
                Vertices[0].Position = LowerLeft;
                Vertices[0].TextureCoordinate = textureLowerLeft;

                Vertices[1].Position = UpperLeft;
                Vertices[1].TextureCoordinate = textureUpperLeft;

                Vertices[2].Position = LowerRight;
                Vertices[2].TextureCoordinate = textureLowerRight;

                Vertices[3].Position = UpperRight;
                Vertices[3].TextureCoordinate = textureUpperRight;
            }
        }
        /// <summary>
        /// Resizes without flipping, using the stored texture coordinates; vertex normals stay as
        /// FillVertices set them.
        /// </summary>
        public void SetSize(float w, float h)
        {
       

            Left = Vector3.Cross(Normal, Up);
            Vector3 uppercenter = (Up * h / 2f) + Origin;
            UpperLeft = uppercenter + (Left * w / 2f);
            UpperRight = uppercenter - (Left * w / 2f);
            LowerLeft = UpperLeft - (Up * h);
            LowerRight = UpperRight - (Up * h);

        
                Vertices[0].Position = LowerLeft;
                Vertices[0].TextureCoordinate = textureLowerLeft;

                Vertices[1].Position = UpperLeft;
                Vertices[1].TextureCoordinate = textureUpperLeft;

                Vertices[2].Position = LowerRight;
                Vertices[2].TextureCoordinate = textureLowerRight;

                Vertices[3].Position = UpperRight;
                Vertices[3].TextureCoordinate = textureUpperRight;
        }

        /// <summary>
        /// Writes normals, positions, texture coordinates and indices. Only the constructor calls
        /// it, so this is the only place vertex normals are set.
        /// </summary>
        private void FillVertices()
        {
            // Provide a normal for each vertex
            for (int i = 0; i < Vertices.Length; i++)
            {
                Vertices[i].Normal = Normal;
            }

            Vertices[0].Position = LowerLeft;
            Vertices[0].TextureCoordinate = textureLowerLeft;

            Vertices[1].Position = UpperLeft;
            Vertices[1].TextureCoordinate = textureUpperLeft;

            Vertices[2].Position = LowerRight;
            Vertices[2].TextureCoordinate = textureLowerRight;

            Vertices[3].Position = UpperRight;
            Vertices[3].TextureCoordinate = textureUpperRight;
          
         

            // Set up the indices
            Indexes[0] = 0;
            // With index 0 above, the first triangle is lower-left, upper-left, lower-right and
            // the second is upper-right, lower-right, upper-left; the two share the diagonal
            // between vertices 1 and 2.
            Indexes[1] = 1;
            Indexes[2] = 2;
            Indexes[3] = 3;
            Indexes[4] = 2;
            Indexes[5] = 1;
        }
    }
}
