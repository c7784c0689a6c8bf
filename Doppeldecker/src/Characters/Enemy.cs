/*
 * Defines an enemy that creeps toward -Z every frame based on elapsed time and fires bullets no
 * more often than its cooldown allows. On death it unregisters itself from the game's enemy list
 * and from every player's opponents list before the base death removes its node.
 */
using System;
using System.Collections.Generic;
using Doppeldecker.SceneGraph;
using Microsoft.Xna.Framework;

namespace Doppeldecker.Characters
{
    class Enemy : Character
    {
        private System.Random rand = new Random();
        private int hitCount = 0;
        private bool runAway = false;
        private static int enemyCount = 0;
        private bool turnAround = false;
        public TimeSpan ert;
        public double stopseconds;
        public double startseconds;
        public bool attacking=false;
        private bool stopped;
        private int finalSpeed = 0;
        private int additionalSpeed = 0;
        private double timeLastAttack = 0;

        public Enemy(Node n)
            : base(n)
        {
            set_attribute(Character.HP, 3);
            set_attribute(Character.HP_MAX, 3);
            set_attribute(Character.SPEED, 0.001);
            set_attribute(Character.SPEED_MIN, 0);

            // enemyCount is shared by all enemies, so each gets a suffix of its own.
            setName(n.modelName + enemyCount++);
            setType("enemy");
            setColor(new Vector4(0, 1, 0, 1));
            // Sets half a second of game time between shots; attack enforces it.
            setCoolDown(0.5f);

            dead = false;
        }


        /// <summary>
        /// The enemy is removed from both lists before base.die sets dead and removes the node.
        /// </summary>
        public override void die()
        {
            Game1.get().c_enemies.Remove(this);

            foreach (PlayerCharacter c in Game1.get().pcs)
            {
                c.opponents.Remove(this);
            }



            Interface.SceneGui.log("** ENEMY DESTROYED");
            base.die();
        }

        /// <summary>
        /// Example: after a shot at 10.0 s, a call at 10.3 s returns early (0.3 &lt; 0.5), and the
        /// next shot fires at 10.5 s. Each bullet goes into both the scene graph and this enemy's
        /// bullets list.
        /// </summary>
        public override void attack(GameTime gameTime)
        {
            double time = gameTime.TotalGameTime.TotalSeconds;

            if (time - timeLastAttack < getCoolDown())
            {
                return;
            }
            timeLastAttack = time;

            // 1. schuss
            Bullet b = new Bullet(Game1.get().Content, "Textures\\dust", getPosition());
            b.setColor(getColor());
            b.velocity = -b.velocity;
            Game1.get().sg.add(b);
            bullets.Add(b);
        }

        /// <summary>
        /// Time-scaled step: 0.001 units per ms at 16 ms moves 0.016 units per frame toward -Z.
        /// </summary>
        public void move(GameTime gameTime)
        {
            // This overload is separate from Character.move(), which base.update still calls
            // afterwards to clamp speed and rebuild the transform.
            setPosition(getPosition() + new Vector3(0, 0, (float)(-get_attribute(Character.SPEED) * gameTime.ElapsedGameTime.TotalMilliseconds)));
        }

        public override void update(GameTime gameTime)
        {
            // Runs before base.update, which clamps speed between SPEED_MIN (0) and SPEED_MAX (1).
            move(gameTime);
            base.update(gameTime);
        }
    }
}
