/*
 * Holds the public state for one on-screen object: position, motion, sprite, colour and
 * general-purpose counters and flags that other code reads and writes directly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace _ellaVio
{
    public class GameObject
    {
        public Vector2 position;
        public Vector2 velocity;
        public Vector2 destination;
        public Texture2D sprite;

        public float speed;

        public int counter1;
        public int counter2;
        public int counter3;
        public int counter4;
        public int counter5;
        public int counter6;

        public int targetIndex;
        
        public bool flag1;
        public bool flag2;
        public bool flag3;

        public float dist;  // distance //

        public float acceleration;

        public bool alive;
        // CPU and winning direction //
        public bool cpu;
        public int brain;

        // colour //
        public Color col;


        public GameObject()
        {
            // col starts as White, so an object that is drawn without ever being given a colour is
            // not tinted.
            this.col = Color.White;
        }


        public Rectangle hitBox()
        {
            // The box's corner is the position with its fractions cut off, and its size is the
            // sprite's size, so sprite must be assigned first.
            return new Rectangle((int)this.position.X, (int)this.position.Y, sprite.Width, sprite.Height);
        }
    }
}
