/*
 * Builds collision entries for two movable outlines: a six-point shape the code calls a triangle,
 * and a three-point cue. Both point lists are static and held in local coordinates. Each add
 * method passes every point through the given Matrix2D, then appends line and dot entries in the
 * same dictionary format used for the table walls. Every call appends to the caller's list;
 * calling again with a new matrix adds a second set of entries rather than replacing the first.
 */
using System.Collections.Generic;
using Framework;
using Shared;

namespace MelviNix
{
    //класс описывает системы столкновений c различными объектами
    public class CollisionInfoObjects
    {
        /// <summary>
        /// Both fields are filled by their init methods during type initialisation, and each init
        /// method also reassigns its field.
        /// </summary>
        private static List<MyVector2D> dots = initTrDots();
        private static List<MyVector2D> dotsCue = initCueDots();

        //инициализация контрольных точек треугольника
        public static List<MyVector2D> initTrDots()
        {
            dots = new List<MyVector2D>();
            dots.Add(new MyVector2D(58.15f, 3.45f));
            dots.Add(new MyVector2D(72.55f, 3.45f));
            dots.Add(new MyVector2D(130.5f, 95.55f));
            dots.Add(new MyVector2D(121.4f, 112.2f));
            dots.Add(new MyVector2D(10.45f, 112.2f));
            dots.Add(new MyVector2D(1.4f, 97f));

            return dots;
        }

        /// <summary>
        /// One point lies near the origin and two lie at x = 349.3 with y values 6.4 apart, so the
        /// outline is a long, narrow wedge.
        /// </summary>
        public static List<MyVector2D> initCueDots()
        {
            dotsCue = new List<MyVector2D>();
            dotsCue.Add(new MyVector2D(0f, -0.3f));
            dotsCue.Add(new MyVector2D(349.3f, 3.05f));
            dotsCue.Add(new MyVector2D(349.3f, -3.35f));

            return dotsCue;
        }

        //добавить информацию о кие в матрицу
        public static void addCue(List<Dictionary<string, object>> info, Matrix2D myMatrix)
        {
            //преобразовываем точки
            List<MyVector2D> retMatrix = new List<MyVector2D>();
            for (int i = 0; i < dotsCue.Count; i++)
            {
                retMatrix.Add(myMatrix.transform(dotsCue[i]));
            }

            // Only the sides 0→1 and 2→0 become lines; the edge 1→2 has no line, although all
            // three corners are added as dots below.
            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_NORMAL},
                {"geom", "line"},
                {"vec1", retMatrix[0]},
                {"vec2", retMatrix[1]}
            });
            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_NORMAL},
                {"geom", "line"},
                {"vec1", retMatrix[2]},
                {"vec2", retMatrix[0]}
            });
            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_NORMAL},
                {"geom", "dot"},
                {"vec", retMatrix[0]}
            });
            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_NORMAL},
                {"geom", "dot"},
                {"vec", retMatrix[1]}
            });
            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_NORMAL},
                {"geom", "dot"},
                {"vec", retMatrix[2]}
            });
        }

        //добавить информацию о треугольнике
        public static void addTriangle(List<Dictionary<string, object>> info, Matrix2D myMatrix)
        {
            //преобразовываем точки
            List<MyVector2D> retMatrix = new List<MyVector2D>();
            for (int i = 0; i < dots.Count; i++)
            {
                retMatrix.Add(myMatrix.transform(dots[i]));
            }

            //сшиваем точки
            for (int i = 0; i < dots.Count - 1; i++ )
            {
                info.Add(new Dictionary<string, object>
                {
                    {"type", Phys.CollisionType.COLLISION_NORMAL},
                    {"geom", "line"},
                    {"vec1", retMatrix[i + 1]},
                    {"vec2", retMatrix[i]}
                });
                info.Add(new Dictionary<string, object>
                {
                    {"type", Phys.CollisionType.COLLISION_NORMAL},
                    {"geom", "dot"},
                    {"vec", retMatrix[i]}
                });
            }
            
            // Closes the outline from point 0 back to the last point and adds the dot for the last
            // point, which the loop stops short of.
            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_NORMAL},
                {"geom", "line"},
                {"vec1", retMatrix[0]},
                {"vec2", retMatrix[dots.Count - 1]}
            });
            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_NORMAL},
                {"geom", "dot"},
                {"vec", retMatrix[dots.Count - 1]}
            });
        }
    }
}
