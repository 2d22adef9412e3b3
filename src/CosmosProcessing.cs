/*
 * Moves the player between linked systems on the cosmos grid and lets them enter the system they
 * have reached. Arrow keys retarget GameState.inSystem along the current system's links once the
 * ship has arrived. The i key switches to the system view at an entry point. A timed step walks
 * cosmosPos toward the target's coordinates and sets systemAvailable only on an exact match.
 */
using System;

namespace Startron
{
    class CosmosProcessing
    {
        private static long lastMovementUpdate;
        private static readonly Random random;

        static CosmosProcessing()
        {
            random = new Random();
        }

        /// <summary>
        /// Processes input when at the cosmos level.
        /// </summary>
        public static void Process(Input input)
        {
            // process uninterruptible input
            if (input.upKey && GameState.systemAvailable && GameState.systems[GameState.inSystem].n > -1)
            {
                // Arrow keys bypass the key lock, so holding one acts every tick. They retarget
                // only after arrival and only when the link is not -1. The checks run in sequence,
                // so up and down in one tick hop north and then back.
                GameState.inSystem = GameState.systems[GameState.inSystem].n;
            }
            if (input.downKey && GameState.systemAvailable && GameState.systems[GameState.inSystem].s > -1)
            {
                GameState.inSystem = GameState.systems[GameState.inSystem].s;
            }
            if (input.leftKey && GameState.systemAvailable && GameState.systems[GameState.inSystem].w > -1)
            {
                GameState.inSystem = GameState.systems[GameState.inSystem].w;
            }
            if (input.rightKey && GameState.systemAvailable && GameState.systems[GameState.inSystem].e > -1)
            {
                GameState.inSystem = GameState.systems[GameState.inSystem].e;
            }

            // process interruptible input
            if (!GameState.keyLock)
            {
                if (input.iKey && GameState.systemAvailable)
                {
                    // Reset to -1 because both index into the previous system's entities.
                    GameState.targetEntity = -1;
                    GameState.inEntity = -1;
                    GameState.location = Constant.LOC_SYSTEM;
                    // One of eight compass points, 0 to 315 in steps of 45. An angle of 90 places
                    // the ship at (SYSTEM_ENTRY_DISTANCE, 0), and 0 places it at (0,
                    // SYSTEM_ENTRY_DISTANCE).
                    int angle = random.Next(8) * 45;
                    GameState.systemPosX = (int)(Constant.SYSTEM_ENTRY_DISTANCE * Math.Sin(angle * Constant.ANGLE_TO_RADIANS));
                    GameState.systemPosY = (int)(Constant.SYSTEM_ENTRY_DISTANCE * Math.Cos(angle * Constant.ANGLE_TO_RADIANS));
                }
            }

            // move between systems
            long millis = ProgramUtil.GetMillis();
            if (millis >= lastMovementUpdate + Constant.COSMOS_MOVEMENT_TICK)
            {
                if (GameState.systems.Length > 0)
                {
                    int dx = Math.Abs(GameState.cosmosPosX - GameState.systems[GameState.inSystem].x);
                    int dy = Math.Abs(GameState.cosmosPosY - GameState.systems[GameState.inSystem].y);
                    // One unit per tick along the axis with more distance left, Y on ties. For
                    // example, from (0, 0) to (9, -2) it moves east seven times, then alternates
                    // north and east.
                    if (dx > dy)
                    {
                        if (GameState.cosmosPosX < GameState.systems[GameState.inSystem].x)
                        {
                            GameState.cosmosPosX++;
                            GameState.shipDirection = Constant.EAST;
                        }
                        else if (GameState.cosmosPosX > GameState.systems[GameState.inSystem].x)
                        {
                            GameState.cosmosPosX--;
                            GameState.shipDirection = Constant.WEST;
                        }
                    }
                    else
                    {
                        if (GameState.cosmosPosY < GameState.systems[GameState.inSystem].y)
                        {
                            GameState.cosmosPosY++;
                            GameState.shipDirection = Constant.SOUTH;
                        }
                        else if (GameState.cosmosPosY > GameState.systems[GameState.inSystem].y)
                        {
                            GameState.cosmosPosY--;
                            GameState.shipDirection = Constant.NORTH;
                        }
                    }
                    // Only an exact match counts, so retargeting and entering stay blocked while
                    // in transit.
                    GameState.systemAvailable = GameState.cosmosPosX == GameState.systems[GameState.inSystem].x && GameState.cosmosPosY == GameState.systems[GameState.inSystem].y;
                }
                else
                {
                    GameState.systemAvailable = false;
                }
                // Set to the current time rather than advanced by the tick, so a long frame does
                // not cause a burst of catch-up steps.
                lastMovementUpdate = millis;
            }
        }
    }
}
