/*
 * Handles play inside a star system: arrow keys cycle the target entity, g picks it as the one to
 * approach, o returns to the cosmos and i lands when in range. On each movement tick the ship
 * steps toward the picked entity and turns to face it. It then checks whether landing is possible
 * and recomputes every entity's position from its orbit angle and distance. On a separate tick
 * every angle advances by one degree, so positions lag the angle and are unset until the first
 * movement tick.
 */
using System;

namespace Startron
{
    class SystemProcessing
    {
        private static long lastMovementUpdate;
        private static long lastSystemUpdate;

        /// <summary>
        /// Handles input for the system.
        /// </summary>
        public static void Process(Input input)
        {
            // process common input
            if (input.upKey)
            {
                // Cycles with wrap-around and bypasses the key lock. From -1, as set on entering a
                // system, up selects the last entity and down the first.
                if (GameState.targetEntity > 0)
                {
                    GameState.targetEntity--;
                }
                else
                {
                    GameState.targetEntity = GameState.systems[GameState.inSystem].entities.Length - 1;
                }
            }
            if (input.downKey)
            {
                if (GameState.targetEntity < GameState.systems[GameState.inSystem].entities.Length - 1)
                {
                    GameState.targetEntity++;
                }
                else
                {
                    GameState.targetEntity = 0;
                }
            }
            if (!GameState.keyLock)
            {
                if (input.gKey)
                {
                    // Copies -1 when nothing is targeted, which stops the approach.
                    GameState.inEntity = GameState.targetEntity;
                }
                if (input.oKey)
                {
                    GameState.location = Constant.LOC_COSMOS;
                }
                if (input.iKey && GameState.bodyAvailable)
                {
                    GameState.location = Constant.LOC_BODY;
                }
            }

            // move entities
            long millis = ProgramUtil.GetMillis();
            if (millis >= lastMovementUpdate + Constant.SYSTEM_MOVEMENT_TICK)
            {
                if (GameState.systems[GameState.inSystem].entities.Length > 0)
                {
                    if (GameState.inEntity > -1)
                    {
                        Entity entity = GameState.systems[GameState.inSystem].entities[GameState.inEntity];
                        // The ship stops inside a square of half-width orbitSize around the
                        // entity. X and Y step independently, so it moves diagonally until one
                        // axis is inside.
                        int orbitSize = GetOrbitSize(entity.type);
                        if (GameState.systemPosX < entity.x - orbitSize)
                        {
                            GameState.systemPosX++;
                        }
                        else if (GameState.systemPosX > entity.x + orbitSize)
                        {
                            GameState.systemPosX--;
                        }
                        if (GameState.systemPosY < entity.y - orbitSize)
                        {
                            GameState.systemPosY++;
                        }
                        else if (GameState.systemPosY > entity.y + orbitSize)
                        {
                            GameState.systemPosY--;
                        }
                        // Cuts the angle into 30-degree slices rounded to the nearest: 100 gives
                        // (100 + 15) / 30 = 3.
                        GameState.shipDirection = (byte)(((int)ProgramUtil.ATanFull(GameState.systemPosX - entity.x, entity.y - GameState.systemPosY) + 15) / 30);
                        if (GameState.systemPosX >= entity.x - Constant.IN_RANGE_DISTANCE && GameState.systemPosX <= entity.x + Constant.IN_RANGE_DISTANCE && GameState.systemPosY >= entity.y - Constant.IN_RANGE_DISTANCE && GameState.systemPosY <= entity.y + Constant.IN_RANGE_DISTANCE)
                        {
                            // Only rocks, moons, planets and stations allow landing, the four
                            // types that get a tile map.
                            switch (entity.type)
                            {
                                default:
                                    GameState.bodyAvailable = false;
                                    break;
                                case Constant.ENT_ROCKS:
                                case Constant.ENT_MOON:
                                case Constant.ENT_PLANET:
                                case Constant.ENT_STATION:
                                    GameState.bodyAvailable = true;
                                    break;
                            }
                        }
                        else
                        {
                            GameState.bodyAvailable = false;
                        }
                    }
                    else
                    {
                        GameState.bodyAvailable = false;
                    }
                    // The star is at the origin and y is halved as in the body maps. For example,
                    // angle 90 and distance 40 give (40, 0), and angle 180 gives (0, 20).
                    foreach (var entity in GameState.systems[GameState.inSystem].entities)
                    {
                        entity.x = (int)(Math.Sin(entity.angle * Constant.ANGLE_TO_RADIANS) * entity.distance);
                        entity.y = (int)(-Math.Cos(entity.angle * Constant.ANGLE_TO_RADIANS) * 0.5 * entity.distance);
                    }
                }
                else
                {
                    GameState.bodyAvailable = false;
                }
                lastMovementUpdate = millis;
            }

            // orbit entities
            if (millis >= lastSystemUpdate + Constant.SYSTEM_PROCESS_TICK)
            {
                foreach (var entity in GameState.systems[GameState.inSystem].entities)
                {
                    // Wraps to keep angles in 0 to 359: 359 becomes 0.
                    entity.angle++;
                    if (entity.angle >= 360)
                    {
                        entity.angle -= 360;
                    }
                }
                lastSystemUpdate = millis;
            }
        }

        /// <summary>
        /// Gets the size of the orbit based on entity type.
        /// </summary>
        private static int GetOrbitSize(short type)
        {
            // Half-width of the stopping square; any type without a case uses 2.
            switch (type)
            {
                default:
                    return 2;
                case Constant.ENT_MOON:
                    return Constant.MOON_RADIUS;
                case Constant.ENT_PLANET:
                    return Constant.PLANET_RADIUS;
                case Constant.ENT_GAS_GIANT:
                    return Constant.GAS_GIANT_RADIUS;
                case Constant.ENT_SHIP:
                    return 3;
                case Constant.ENT_STATION:
                    return 1;
            }
        }
    }
}
