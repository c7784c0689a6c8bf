/*
 * A player-controlled character on a scene node, whose constructor and resetValues set the same
 * starting values: 10 HP, speed from -5 to 10, and 3 lives. Each update moves it by the negated
 * dtrans, clamps it to the play area, and turns HP at or below zero into a lost life with HP
 * refilled. Once no lives remain, it takes itself out of enemy target lists, the scene graph and
 * the game's pcs list. attack adds a bullet, tinted with the player's colour, to both the scene
 * graph and the player's own bullet list.
 */
using Doppeldecker.SceneGraph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using System;
using System.Collections.Generic;

namespace Doppeldecker.Characters
{
    class PlayerCharacter : Character
    {
        public Boolean isActive = false;

        private SoundEffect[] walkSounds = new SoundEffect[4];
        private SoundEffectInstance[] walkSoundsInstances= new SoundEffectInstance[4];
        private Random random = new Random();

        public PlayerCharacter(Node n):base(n) {


            set_attribute(HP, 10);
            set_attribute(HP_MAX, 10);
            set_attribute(SPEED, 0);
            set_attribute(SPEED_MAX, 10);
            set_attribute(SPEED_MIN, -5);
            setLives(3);
            setName("Player");
            setType("player");
        }

        /// <summary>
        /// Resets the attributes and lives the constructor sets.
        /// </summary>
        public void resetValues()
        {
            set_attribute(HP, 10);
            set_attribute(HP_MAX, 10);
            set_attribute(SPEED, 0);
            set_attribute(SPEED_MAX, 10);
            set_attribute(SPEED_MIN, -5);
            setLives(3);
            setName("Player");
            setType("player");
        }

        public override void die()
        {
            // The player is removed from each enemy's opponents before base.die runs, so no enemy
            // keeps it as a target.
            foreach (Enemy enemy in Game1.get().c_enemies)
                enemy.opponents.Remove(this);
            base.die();
        }

        public PlayerCharacter get_playerChar()
        {
            return this;
        }

        public override void attack(GameTime gameTime)
        {
            // The bullet starts at the player's current position, and the scene graph and this
            // character's bullets list both hold it.
            Bullet bullet = new Bullet(Game1.get().Content, "Textures\\dust", getPosition());
            bullet.setColor(getColor());
            
            Game1.get().sg.add(bullet);
            bullets.Add(bullet);
        }

        public override void update(GameTime gameTime)
        {
            // dtrans is subtracted, so a positive X in dtrans lowers X.
            setPosition(getPosition() - new Vector3(dtrans.X, dtrans.Y, 0));

            // The X borders are mirrored: leftBorder (240) is the largest allowed X and
            // rightBorder (-240) the smallest. Y is held between -20 and 360.
            if (getPosition().X > GameConstants.leftBorder)
                setPosition(new Vector3(GameConstants.leftBorder, getPosition().Y, getPosition().Z));
            if (getPosition().X < GameConstants.rightBorder)
                setPosition(new Vector3(GameConstants.rightBorder, getPosition().Y, getPosition().Z));
            if (getPosition().Y > GameConstants.topBorder)
                setPosition(new Vector3(getPosition().X, GameConstants.topBorder, getPosition().Z));
            if (getPosition().Y < GameConstants.bottomBorder)
                setPosition(new Vector3(getPosition().X, GameConstants.bottomBorder, getPosition().Z));

            if (getLives() > 0)
            {
                // HP at or below zero costs one life and refills HP to HP_MAX, so 10 damage on a
                // fresh player leaves 2 lives and 10 HP.
                if (get_attribute(HP) <= 0)
                {
                    setLives(getLives() - 1);
                    set_attribute(HP, get_attribute(HP_MAX));
                }
            }
            else
            {
                // With no lives left, the player leaves the scene graph and pcs, and base.update
                // still runs afterwards.
                die();
                Game1.get().sg.remove(getNode());
                Game1.get().pcs.Remove(this);
            }
            base.update(gameTime);
        }

    }
}
