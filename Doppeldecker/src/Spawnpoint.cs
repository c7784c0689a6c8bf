/*
 * Data for an enemy spawn location: position, name, enemy type, enemy count and weapon, plus a
 * triggered flag that the constructor sets to false.
 */
using Microsoft.Xna.Framework;
using System;

namespace Doppeldecker
{
    public class Spawnpoint
    {
        public Vector3 position;
        public String enemyType;
        public String name;
        public int numberOfEnemies;
        public String enemyWeapon;

        public bool triggered;

        public Spawnpoint(Vector3 position,String name, String enemyType, int numberOfEnemies, String enemyWeapon)
        {
            this.position = position;
            this.name = name;
            this.enemyType = enemyType;
            this.numberOfEnemies = numberOfEnemies;
            this.enemyWeapon = enemyWeapon;
            triggered = false;
        }

    }
}
