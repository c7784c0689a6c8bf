using System.Collections.Generic;
using Microsoft.Xna.Framework;
using BoxCollider;
using Doppeldecker.Interface;

namespace Doppeldecker.SceneGraph
{
    /// <summary>
    /// Der SceneGraph ist letztlich eine Liste von Nodes welche gezeichnet
    /// bzw. gerendert werden sollen. Er behandelt alle notwendigen Nodes aber hier
    /// müssen auch die Kameras erstellt werden.
    /// </summary>
    public class SceneGraph
    {
        /// <summary>
        /// Die Liste der Nodes im Graphen.
        /// </summary>
        internal List<Node> nodes;
        /// <summary>
        /// Zur Vermeidung von fehlern werden die Nodes sowohl zum hinzufügen als auch 
        /// zum entfernen in einer temporaeren Liste zwischen gelagert.
        /// </summary>
        internal List<Node> addnodes;
        /// <summary>
        /// Removals and additions are queued and applied at the start of the next update, so nodes
        /// is never changed while it is being iterated.
        /// </summary>
        internal List<Node> removenodes;

        /// <summary>
        /// Die Kameras des SceneGraphen.
        /// </summary>
        public Camera camera;
        public Camera camera2;

        /// <summary>
        /// Hier wird das Collisionsystem eingebunden damit der SceneGraph immer auch Collisionsinformationen
        /// zur Verfügung hat.
        /// </summary>
        BoxCollider.CollisionScene collisionScene;

        /// <summary>
        /// Konstruktor für den SceneGraph welcher die Listen der Nodes anlegt
        /// und Camera und Camera2 erstellt.
        /// </summary>
        public SceneGraph()
        {
            nodes = new List<Node>();
            addnodes = new List<Node>();
            removenodes = new List<Node>();
            this.camera = new Camera();
            this.camera2 = new Camera();
        }

        /// <summary>
        /// Ermittlung der Anzahl der Nodes innerhalb des SceneGraphen
        /// </summary>
        public int numberOfNodes()
        {
            return this.nodes.Count;
        }

        /// <summary>
        /// With no collision scene set, update skips the whole gravity and terrain step.
        /// </summary>
        public void setCollisionScene(CollisionScene cs)
        {
            this.collisionScene = cs;
        }

        /// <summary>
        /// Hier wird der SceneGraph upgedatet und dabei auch der
        /// Adder und Remover; nach dem Hinzufügen wird die Liste neu sortiert.
        /// </summary>
        /// <param name="gameTime">Die Spielzeit</param>
        public void update(GameTime gameTime)
        {
            // Removals run before additions, so a node queued for both in the same frame ends up
            // in the list.
            if(this.removenodes.Count > 0)
            {
                foreach(Node node in removenodes)
                {
                    // List.Remove drops only the first occurrence and does nothing if the node is
                    // absent.
                    this.nodes.Remove(node);
                }

                this.removenodes.Clear();
            }

            if (this.addnodes.Count > 0)
            {
                foreach (Node node in addnodes)
                {
                    this.nodes.Add(node);
                }

                this.addnodes.Clear();
                // Sorted only after additions, because removal keeps the existing order; List.Sort
                // uses the Node ordering.
                resort();
            }

            //Kollisions- / Gravitationsberechnungen
            foreach(Node node in nodes)
            {
                //jeder node kann nun upgedatet werden
                node.update(gameTime);

                //nur updaten wenn collisionscene und node auch colliden soll
                if (this.collisionScene != null && node.collision)
                {
                    
                    //phyiscis
                    Vector3 from = node.lasttransform.Translation;
                    Vector3 to = node.transform.Translation;
                    // The target point is lowered by GameConstants.gravity on every update before
                    // the move is checked against the terrain.
                    to = new Vector3(to.X, to.Y - GameConstants.gravity, to.Z);

                    Vector3 point_on_terrain = to;
                    bool climb = collisionScene.PointMove(from, to, 1, 0, CollisionScene.UP, out point_on_terrain);

                    // A true result from PointMove clears the force. Otherwise the force grows per
                    // elapsed millisecond, so a 16 ms frame adds 16 times gravitation.
                    if (climb == true)
                    {
                        node.force = Vector3.Zero;
                    }
                    else
                    {
                        //Schwerkraft
                        node.force += GameConstants.gravitation * gameTime.ElapsedGameTime.Milliseconds;
                    }
                    // The position is always replaced by the point PointMove returns.
                    node.transform.Translation = point_on_terrain;

                    node.lastlasttransform = node.lasttransform;
                    node.lasttransform = node.transform;
                }
            }
        }

        /// <summary>
        /// Welcher Node in der Liste enthalten ist wird hier gerendert und der entsprechenden
        /// Stelle nach gezeichnet.
        /// </summary>
        /// <param name="cam">Die Kamera, aus der gezeichnet wird</param>
        public void render(Camera cam)
        {
            foreach (Node a in nodes)
            {
                // Nodes are drawn in list order, which is the sorted order after the last
                // addition.
                a.draw(cam, SceneGraph.PASS.COLOR);
            }

        }

        /// <summary>
        /// Zur Erstellung der Shadowmap werden alle Nodes im Schatten-Durchgang gezeichnet.
        /// </summary>
        /// <param name="cam">Die Kamera, aus der gezeichnet wird</param>
        public void renderShadowMap(Camera cam)
        {
            foreach (Node a in nodes)            
            {
                a.draw(cam, SceneGraph.PASS.SHADOW);
            }
        }


        #region cleanup the mess belows

        /// <summary>
        /// Hinzufügen eines Nodes in den Graphen
        /// </summary>
        /// <param name="n">Referenzübergabe des Nodes</param>
        public void add(Node n)
        {
            if (addnodes.Contains(n) || nodes.Contains(n))
            {
                // A node that is queued for removal may be added back: update removes it first.
                if (addnodes.Contains(n) || !removenodes.Contains(n))
                {
                    SceneGui.log("node already in scenegraph: " + n.modelName);
                    return;
                }
            }
            addnodes.Add(n);
        }

        /// <summary>
        /// Entfernen des Nodes aus dem Graphen
        /// </summary>
        /// <param name="n">Referenzübergabe des Nodes</param>
        public void remove(Node n)
        {
            // Only queued; the node stays in the graph until the next update.
            removenodes.Add(n);
        }


        /// <summary>
        /// komplettes Aufräumen
        /// </summary>
        public void removeAll()
        {
            // Nodes still waiting in addnodes are not affected and are added on the next update.
            foreach (Node node in nodes)
            {
                removenodes.Add(node);
            }
        }

        /// <summary>
        /// Sortiert die Nodes neu
        /// </summary>
        void resort()
        {
            nodes.Sort();
        }
        #endregion

        /// <summary>
        /// Die Zeichendurchgänge
        /// </summary>
        public enum PASS
        {
            PICK = 0,
            SHADOW = 1,
            COLOR = 2
        }
    }
}
