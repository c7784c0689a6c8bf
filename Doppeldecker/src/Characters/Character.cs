/*
 * Models a game character whose placement lives in a scene-graph Node: position is read from and
 * written to the translation of the node's transform. Numeric stats are reached through string
 * keys via set_attribute, get_attribute, reduce_attribute and addTo_attribute. Each update call
 * fades the tilt and drift offsets and calls die once HP drops to zero or below. It then clamps
 * speed and rebuilds the node transform in move(), and under MOVEDIRECTION it advances the node
 * along the heading.
 */
using System;
using System.Collections.Generic;
using Doppeldecker.SceneGraph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Doppeldecker.Interface;
using BoxCollider;

namespace Doppeldecker.Characters
{
    class Character
    {
        public enum MOVECOMMAND { STOP, MOVEDIRECTION, MOVEPOSITION }

        /// <summary>
        /// Static, so all characters share one matrix; each move() or MOVEDIRECTION step overwrites
        /// it with that character's latest transform.
        /// </summary>
        public static Matrix shift = Matrix.Identity;
        private static Random rand = new Random();


        /** Attributes **/
        public const string HP = "hp";
        public const string HP_MAX = "hp_max";
        public const string SPEED = "speed";
        public const string SPEED_MAX = "speed_max";
        public const string SPEED_MIN = "speed_min";
        public const string SCORE = "score";
        /// <summary>
        /// The attribute methods below do not recognise LIVES; lives are read and written only
        /// through getLives and setLives.
        /// </summary>
        public const string LIVES = "lives";
        
        /** VARIABLES **/
        protected string name = "noname";
        protected string type = "notype";

        private Vector4 color;
        private BoundingSphere bs;
        private float coolDown;

        public Vector3 camPos;

        protected double speed = 1;
        protected double speed_max = 1;
        protected double speed_min = 1;
        /// <summary>
        /// Radius used only for bs, the sphere built in the constructor.
        /// </summary>
        private float bsRadius=800;

        public List<Character> opponents = new List<Character>();
        public List<Bullet> bullets = new List<Bullet>();



        /** FLAGS **/
        public int shotCount = 0;
        private int hitPoints=0;
        private int hp_max=0;
        private int lives = 0;
        protected int score = 0;
        public bool attacking = false;




        internal Vector3 angle = Vector3.Zero;
        protected Node node;
        public MOVECOMMAND moveCommand = MOVECOMMAND.STOP;

        internal float moveAngle = 0;
        private Vector3 moveDestination = Vector3.Zero;
        private Vector3 dir = Vector3.Zero;
        internal Quaternion qrot = Quaternion.Identity;
        internal float rotAngleX = 0;
        internal float rotAngleZ = 0;
        internal Vector3 drot = new Vector3(0, 0, 0);
        internal Vector3 rotAmount = new Vector3(0.005f, 0.010f, 0.010f);
        internal Vector3 dtrans = new Vector3(0, 0, 0);
        internal Vector3 transAmount = new Vector3(0.3f, 0.3f, 0.3f);
        /// <summary>
        /// Fade factors used in update: each call removes this fraction of the remaining offset, so
        /// 0.4 leaves 60% of dtrans and 0.1 leaves 90% of drot per call.
        /// </summary>
        private float trans_fade2zero = 0.4f;
        private float rot_fade2zero = 0.1f;
        private Random random = new Random();

        internal Vector3 half_drot = new Vector3(0.0005f, 0.0010f, 0.0010f);

        private Vector3 position_start = Vector3.Zero;
        private Vector3 jump_force = new Vector3(0, 1, 0);
        private double timeStart;
        private double duration;
        public bool dead = false;
        private Vector3 velocity = new Vector3(0, 0, 0);
        private double timelastattack = 0;

        /// <summary>
        /// Needs a non-null node, since the sphere is placed at the node's current translation. bs
        /// is assigned only here, so getBoundingSphere() keeps reporting this starting position
        /// with radius 800 after the character moves.
        /// </summary>
        public Character(Node n)
        {
            node = n;
            bs = new BoundingSphere(getPosition(), bsRadius);
        }

        public BoundingSphere getBoundingSphere()
        {
            return bs;
        }

        public void setLives(int number)
        {
            lives = number;
        }

        public int getLives()
        {
            return lives;
        }

        public void setCoolDown(float time)
        {
            coolDown = time;
        }

        public float getCoolDown()
        {
            return coolDown;
        }

        public void setColor(Vector4 color)
        {
            this.color = color;
        }

        public Vector4 getColor()
        {
            return color;
        }

        /// <summary>
        /// Unknown keys are ignored. Integer stats (HP, HP_MAX, SCORE) are truncated toward zero by
        /// the cast, so 2.9 stores 2 and -0.5 stores 0.
        /// </summary>
        public void set_attribute(string att, double value)
        {
            if (att.Equals(HP))
            {
                hitPoints = (int)value;
            }
            else if (att.Equals(HP_MAX))
            {
                hp_max = (int)value;
            }
            else if (att.Equals(SPEED))
            {
                speed = value;
            }
            else if (att.Equals(SPEED_MAX))
            {
                speed_max = value;
            }
            else if (att.Equals(SPEED_MIN))
            {
                speed_min = value;
            }
            else if (att.Equals(SCORE))
            {
                score = (int)value;
            }
        }

        /// <summary>
        /// Returns 0 for any key it does not recognise, including LIVES, so a misspelt key reads as
        /// zero rather than failing.
        /// </summary>
        public double get_attribute(string att)
        {
            if (att.Equals(HP))
            {
                return hitPoints;
            }
            if (att.Equals(HP_MAX))
            {
                return hp_max;
            }
            if (att.Equals(SPEED))
            {
                return speed;
            }
            if (att.Equals(SPEED_MAX))
            {
                return speed_max;
            }
            if (att.Equals(SPEED_MIN))
            {
                return speed_min;
            }
            if (att.Equals(SCORE))
            {
                return score;
            }
            return 0;
        }

        /// <summary>
        /// Only HP, SPEED, SPEED_MAX, SPEED_MIN and SCORE can change here; HP_MAX and unknown keys
        /// are ignored. Integer stats truncate the amount first, so reducing HP by 0.9 changes
        /// nothing.
        /// </summary>
        public void reduce_attribute(string att, double value)
        {
            if (att.Equals(HP))
            {
                hitPoints -= (int)value;
            }
            else if (att.Equals(SPEED))
            {
                speed -= value;
            }
            else if (att.Equals(SPEED_MAX))
            {
                speed_max -= value;
            }
            else if (att.Equals(SPEED_MIN))
            {
                speed_min -= value;
            }
            else if (att.Equals(SCORE))
            {
                score -= (int)value;
            }
        }

        /// <summary>
        /// Mirror of reduce_attribute with the same keys and truncation; a negative value
        /// subtracts.
        /// </summary>
        public void addTo_attribute(string att, double value)
        {
            if (att.Equals(HP))
            {
                hitPoints += (int)value;
            }
            else if (att.Equals(SPEED))
            {
                speed += value;
            }
            else if (att.Equals(SPEED_MAX))
            {
                speed_max += value;
            }
            else if (att.Equals(SPEED_MIN))
            {
                speed_min += value;
            }
            else if (att.Equals(SCORE))
            {
                score += (int)value;
            }
        }

        /// <summary>
        /// Removes the node from the scene graph, and dieCallBack then removes the same node again.
        /// dead is set first, which is what stops update from calling die a second time.
        /// </summary>
        public virtual void die()
        {
            dead = true;
            SceneGui.log(name + " dies.");
            Game1.get().sg.remove(getNode());
            dieCallBack();
        }

        public virtual void attack(GameTime gameTime)
        {
        }

 
        public void dieCallBack()
        {
            Game1.get().sg.remove(node);
        }

        public void stop()
        {
            moveCommand = MOVECOMMAND.STOP;
        }

        /// <summary>
        /// Clamps speed into [SPEED_MIN, SPEED_MAX] with the minimum checked last, so if min
        /// exceeds max the minimum wins: min 2, max 1, speed 1.5 becomes 1 and then 2. The node
        /// transform is rebuilt from the tilt (drot X and Z) and the position, discarding any
        /// earlier rotation. camPos is the game's camera offset rotated by the heading qrot.
        /// </summary>
        public void move()
        {
            if (get_attribute(SPEED) > get_attribute(SPEED_MAX))
            {
                set_attribute(SPEED, get_attribute(SPEED_MAX));
            }
            if (get_attribute(SPEED) < get_attribute(SPEED_MIN))
            {
                set_attribute(SPEED, get_attribute(SPEED_MIN));
            }

            // Forward velocity points along +Z in local space; update rotates it by the heading
            // before applying it.
            velocity = new Vector3(0, 0, (float)get_attribute(SPEED));
            shift = Matrix.CreateRotationX(drot.X) * Matrix.CreateRotationZ(drot.Z) * Matrix.CreateTranslation(getPosition());
            node.transform = shift;



            camPos = Vector3.Transform(Game1.get().diffCam, Matrix.CreateFromQuaternion(qrot));

        }

        public void movePosition(Vector3 pos)
        {
            moveCommand = MOVECOMMAND.MOVEPOSITION;
            moveDestination = pos;
        }

        /// <summary>
        /// The angle is in radians about the Y axis, as update uses it when building qrot.
        /// </summary>
        public void moveDirection(float angle)
        {
            moveCommand = MOVECOMMAND.MOVEDIRECTION;
            moveAngle = angle;
        }


        /// <summary>
        /// Order per call: fade offsets, check for death, clamp speed and rebuild the transform in
        /// move(), then apply the movement command.
        /// </summary>
        public virtual void update(GameTime gameTime)
        {
            //wird von den unterklassen benötigt:
            if (dtrans.X != 0)
            {
                // 1.0 becomes 0.6, then 0.36, shrinking geometrically; the != 0 test skips the
                // arithmetic once a value is zero.
                dtrans.X += (0 - dtrans.X) * trans_fade2zero;
            }
            if (dtrans.Y != 0)
            {
                dtrans.Y += (0 - dtrans.Y) * trans_fade2zero;
            }

            //update mesh rotation

            if (drot.X != 0)
            {
                drot.X += (0 - drot.X) * rot_fade2zero;
            }

            if (drot.Z != 0)
            {
                drot.Z += (0 - drot.Z) * rot_fade2zero;
            }



            // The dead flag makes this fire once, even though HP stays at or below zero on later
            // calls.
            if (get_attribute(HP) <= 0 && !dead)
            {
                die();
            }

            move();

            // vorwaertsbewegung
            Vector3 transAmount = drot / 2;

            switch (moveCommand)
            {
                case MOVECOMMAND.STOP:
                    break;

                case MOVECOMMAND.MOVEDIRECTION:

                    // The heading is rebuilt from moveAngle each call, not accumulated. Example:
                    // angle π/2 and speed 1 turn velocity (0,0,1) into (1,0,0), so the character
                    // moves one unit along +X.
                    qrot = Quaternion.CreateFromAxisAngle(new Vector3(0, 1, 0), moveAngle);

                    setPosition(getPosition() + Vector3.Transform(velocity, Matrix.CreateFromQuaternion(qrot)));

                    // This replaces the transform set in move(), so under MOVEDIRECTION the drot
                    // tilt is not part of the final node transform for this frame.
                    shift = Matrix.CreateFromQuaternion(qrot) * Matrix.CreateTranslation(getPosition());

                    node.transform = shift;
                    
                    break;
            }


        }

        /// <summary>
        /// Writes the translation of both transform and lasttransform so the two agree after the
        /// position is set directly.
        /// </summary>
        public void setPosition(Vector3 pos)
        {
            node.transform.Translation = pos;
            node.lasttransform.Translation = pos;
        }

        public Vector3 getPosition()
        {
            return node.transform.Translation;
        }

        public Node getNode()
        {
            return node;
        }

        public void setName(string n)
        {
            name = n;
        }

        public string getName()
        {
            return name;
        }

        public void setType(string t)
        {
            type = t;
        }

        public string getType()
        {
            return type;
        }


        /// <summary>
        /// Unlike the parameterless overload, builds a new sphere on each call, at the current
        /// position raised 50 units on Y.
        /// </summary>
        public BoundingSphere getBoundingSphere(float radius)
        {
            return new BoundingSphere(getPosition() + new Vector3(0, 50, 0), radius);

        }


    }
}
