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
                    GameState.targetEntity = -1;
                    GameState.inEntity = -1;
                    GameState.location = Constant.LOC_SYSTEM;
                    int angle = random.Next(8) * 45;
                    GameState.systemPosX = (int)(100 * Math.Sin(angle * Constant.ANGLE_TO_RADIANS));
                    GameState.systemPosY = (int)(100 * Math.Cos(angle * Constant.ANGLE_TO_RADIANS));
                }
            }

            // move between systems
            long millis = ProgramUtil.GetMillis();
            if (millis >= lastMovementUpdate + 50)
            {
                if (GameState.systems.Length > 0)
                {
                    int dx = Math.Abs(GameState.cosmosPosX - GameState.systems[GameState.inSystem].x);
                    int dy = Math.Abs(GameState.cosmosPosY - GameState.systems[GameState.inSystem].y);
                    if (dx > dy)
                    {
                        if (GameState.cosmosPosX < GameState.systems[GameState.inSystem].x)
                        {
                            GameState.cosmosPosX++;
                            GameState.shipDirection = 1;
                        }
                        else if (GameState.cosmosPosX > GameState.systems[GameState.inSystem].x)
                        {
                            GameState.cosmosPosX--;
                            GameState.shipDirection = 3;
                        }
                    }
                    else
                    {
                        if (GameState.cosmosPosY < GameState.systems[GameState.inSystem].y)
                        {
                            GameState.cosmosPosY++;
                            GameState.shipDirection = 2;
                        }
                        else if (GameState.cosmosPosY > GameState.systems[GameState.inSystem].y)
                        {
                            GameState.cosmosPosY--;
                            GameState.shipDirection = 0;
                        }
                    }
                    GameState.systemAvailable = GameState.cosmosPosX == GameState.systems[GameState.inSystem].x && GameState.cosmosPosY == GameState.systems[GameState.inSystem].y;
                }
                else
                {
                    GameState.systemAvailable = false;
                }
                lastMovementUpdate = millis;
            }
        }
    }
}
