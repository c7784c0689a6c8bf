using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Doppeldecker.Characters;
using Doppeldecker.Screens;
using Doppeldecker.Interface;
using Doppeldecker.SceneGraph;

namespace Doppeldecker.LevelStuff
{
    /// <summary>
    /// Holds one level read from a text file: asset names and positions, the spawned nodes, a hit
    /// flag per node and the task counters for tutorials.
    /// </summary>
    class Level
    {
        List<Vector3> assetPositions = new List<Vector3>();
        List<string> assetNames = new List<string>();
        List<FbxNode> assets = new List<FbxNode>();
        List<bool> hits = new List<bool>();
        LevelObjective lo;

        bool goal;
        string name;
        bool hit;
        string beschreibung;

        int tasks;
        int tasks_done;

        public Level()
        {
            tasks = 0;
            tasks_done = 0;
        }

        public string getBeschreibung()
        {
            return this.beschreibung;
        }

        public int getTasks()
        {
            return this.tasks;
        }

        public int getTasksDone()
        {
            return this.tasks_done;
        }

        public void setTasks(int number)
        {
            tasks = number;
        }

        public void setTaskDone()
        {
            tasks_done++;
        }

        // Gibt ein LevelObjective zurück
        public LevelObjective getObjective()
        {
            return lo;
        }

        public string getName()
        {
            return this.name;
        }

        // Wird diese Methode aufgerufen, wird das Level aus der als filename übergebenen txt-Datei
        // gelesen
        public void readFile(string filename)
        {
            // The bare name is kept, because update compares it with "Tutorial1", "Level2" and the
            // "Tutorial" prefix.
            this.name = filename;
            filename = "Content\\" + filename + ".txt";

            using (System.IO.StreamReader srdr = new System.IO.StreamReader(filename))
            {
                string line = srdr.ReadLine();
                while (line != null)
                {
                    // Beschreibung des Inhalts (Name, Anzahl der Hindernisse/Teile die einzusammeln sind etc.)
                    if (line.StartsWith("#"))
                    {
                        // Substring(2) skips the marker and one separator, so "# Text" gives
                        // "Text"; a line of only "#" throws.
                        this.beschreibung = line.Substring(2);
                        line = srdr.ReadLine();
                    }
                    // Anzahl der Einkaufseinheiten etc.
                    else if (line.StartsWith("*"))
                    {
                        // A "*" line sets the task count, for example "* 3" gives 3 tasks; text
                        // that is not a number throws.
                        this.setTasks(Convert.ToInt32(line.Substring(2)));
                        line = srdr.ReadLine();
                    }
                    else
                    {
                        string[] subLine = line.Split(' ');

                        // Name des 3D Assets
                        assetNames.Add(subLine[0]);

                        // Position im 3D-Raum wird aus der Zeile entnommen und in ein 3d-Vektor geschrieben
                        Vector3 position = new Vector3((float)Convert.ToDouble(subLine[1]),
                                                       (float)Convert.ToDouble(subLine[2]),
                                                       (float)Convert.ToDouble(subLine[3]));

                        // Position wird zu allen bisherigen Positionen hinzugefügt
                        assetPositions.Add(position);
                        // nächste Zeile wird gelesen
                        line = srdr.ReadLine();
                    }
                }
            }
        }



        // Gibt die Position der übergebenen Objekte zurück
        public List<Vector3> getPositions()
        {
            return assetPositions;
        }

        public List<string> getNames()
        {
            return assetNames;
        }

        public List<FbxNode> getNodes()
        {
            return assets;
        }



        // Erstellt ein Asset, lädt das Model, setzt die in der Datei angegeben Position und fügt das Asset zur Scene hinzu
        public void load()
        {
            for (int k = 0; k < assetPositions.Count; k++)
            {
                // neues Asset wird erzeugt
                FbxNode helper_node = new FbxNode(Game1.get().Content, assetNames[k]);
                // wenn der Node mit Namen des FBX-In-Game-Modells erstellt wurde, wird die entsprechende Position gesetzt
                helper_node.transform.Translation = assetPositions[k];

                // Only assets named exactly "enemy" also become opponents of the players, and player 1
                // becomes theirs.
                if (assetNames[k] == "enemy")
                {
                    Enemy new_enemy = new Enemy(helper_node);
                    new_enemy.opponents.Add(Game1.get().player1Character);
                    Game1.get().c_enemies.Add(new_enemy);
                    Game1.get().player1Character.opponents.Add(new_enemy);
                    Game1.get().player2Character.opponents.Add(new_enemy);
                }
                // dem Rootnode der Scene wird der Node zugewiesen
                // somit ist das Modell in der Scene vorhanden und wird auch gerendert
                Game1.get().sg.add(helper_node);
                // die einzelnen Assets werden nochmal gespeichert, trotzdem sie schon in der Scene sind
                // dadurch kann das Spiel erkennen, wenn Assets zerstört wurden
                this.assets.Add(helper_node);
                // hits runs in parallel with assets, one flag per node, and must be removed at the
                // same index.
                this.hits.Add(false);
            }
        }



        // Update-Methode des Levels. Bewegt alle Assets auf den Spieler zu und überprüft Collision
        public void update()
        {

            // No check stops a screen from being added again on a later update call.
            if (this.getName().StartsWith("Tutorial"))
            {
                if (this.getTasksDone() == this.getTasks())
                {
                    Game1.get().screenManager.AddScreen(new SuccessMenuScreen());
                }
                // Failure only when every node has gone and tasks remain; with tasks equal to
                // done, success wins.
                if (this.getNodes().Count == 0 && this.getTasksDone() < this.getTasks())
                {
                    Game1.get().screenManager.AddScreen(new TryAgainMenuScreen());
                }
            }
            else if (this.getNodes().Count == 0)
            {
                // All levels but "Level2" end with the success screen once every node is gone.
                if (this.getName() != "Level2")
                {
                    Game1.get().screenManager.AddScreen(new SuccessMenuScreen());
                }
                else
                {
                    Game1.get().screenManager.AddScreen(new ResultMenuScreen());
                }
            } 
            // die komplette Methode wird für alle Assets ausgeführt, d.h. game.getNodes() kann dynamisch angepasst werden,
            // ohne das Breaks etc. nötig werden.
            for (int i = 0; i < assets.Count; i++)
            {
                // alle Assets werden auf den Spieler zubewegt
                assets[i].transform.Translation += new Vector3(0, 0, -10);

                // Tutorial: 
                if (name.Equals("Tutorial1"))
                {
                    // The player counts as passing an asset when the absolute X and Y values are
                    // within 100 units and the object is more than 300 units behind.
                    if (Math.Abs(Math.Abs(Game1.get().player1Character.getPosition().X) - Math.Abs(assets[i].transform.Translation.X)) < 100
                        && Math.Abs(Math.Abs(Game1.get().player1Character.getPosition().Y) - Math.Abs(assets[i].transform.Translation.Y)) < 100
                        && (Math.Abs(Game1.get().player1Character.getPosition().Z) - assets[i].transform.Translation.Z) > 300)
                    {
                        // The flag makes sure each asset adds only one completed task.
                        if (this.hits[i] == false)
                        {
                            this.hits[i] = true;
                            this.setTaskDone();
                        }
                    }
                }


                // wenn Asset nicht mehr im Sichtbereich des Spielers ist,
                // wird es aus der Scene gelöscht.
                if (assets[i].transform.Translation.Z < Game1.get().sg.camera.position.Z)
                {
                    Game1.get().sg.remove(assets[i]);
                    assets.Remove(assets[i]);
                    hits.RemoveAt(i);
                    i--;
                    SceneGui.log("*** ASSET DELETED");
                }

            }
        }


    }
}
