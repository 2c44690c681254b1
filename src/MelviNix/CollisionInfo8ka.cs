/*
 * Describes the table's cushions and pockets as a list of dictionaries for the physics code. A
 * static list of 24 outline points is built once, when the class is first used. addCollisionInfo
 * turns each group of four consecutive points into one cushion made of line and dot entries, then
 * adds four extra corner dots and six pocket dots. Every entry has a "type" from
 * Phys.CollisionType and a "geom" of "line" (with "vec1"/"vec2") or "dot" (with "vec"), and pocket
 * entries also carry an "id" from "p1" to "p6". The caller's list is appended to, not cleared.
 */
using Framework;
using Game;
using Shared;
using System.Collections.Generic;
using UnityEngine;

namespace MelviNix {
    //класс описывает системы столкновений для 8 банного бильярда
    public class CollisionInfo8ka : CollisionInfo
    {

        /// <summary>
        /// The static initialiser calls init. init also assigns the field itself, so the field
        /// holds the same list that init returns.
        /// </summary>
        private static List<MyVector2D> dots = init();

        //инициализация всех точек
        public static List<MyVector2D> init()
        {
            dots = new List<MyVector2D>();
            dots.Add(new MyVector2D(63.35f, 64.45f));
            dots.Add(new MyVector2D(94.35f, 95.55f));
            dots.Add(new MyVector2D(352.05f, 95.55f));
            dots.Add(new MyVector2D(362f, 79.6f));
            dots.Add(new MyVector2D(400.8f, 79.65f));
            dots.Add(new MyVector2D(409.25f, 95.55f));
            dots.Add(new MyVector2D(667.7f, 95.55f));
            dots.Add(new MyVector2D(698.65f, 64.45f));
            dots.Add(new MyVector2D(722.55f, 88.35f));
            dots.Add(new MyVector2D(691.65f, 119.35f));
            dots.Add(new MyVector2D(691.65f, 381.15f));
            dots.Add(new MyVector2D(722.55f, 412f));
            dots.Add(new MyVector2D(698.7f, 435.85f));
            dots.Add(new MyVector2D(667.7f, 404.85f));
            dots.Add(new MyVector2D(408.65f, 404.85f));
            dots.Add(new MyVector2D(400.8f, 418.3f));
            dots.Add(new MyVector2D(359.15f, 418.3f));
            dots.Add(new MyVector2D(351.4f, 404.85f));
            dots.Add(new MyVector2D(94.35f, 404.85f));
            dots.Add(new MyVector2D(63.4f, 435.85f));
            dots.Add(new MyVector2D(39.4f, 411.85f));
            dots.Add(new MyVector2D(70.45f, 380.8f));
            dots.Add(new MyVector2D(70.45f, 119.5f));
            dots.Add(new MyVector2D(39.4f, 88.35f));

            return dots;
        }

        //добавить информацию для столкновения со стенками
        public static void addCollisionInfo(List<Dictionary<string, object>> info)
        {
            //верхний и нижний бортики
            for (int i = 0; i < 6; i++)
            {
                // Pass i covers points 4i to 4i+3: a leading segment 4i→4i+1, a middle segment
                // 4i+1→4i+2 and a trailing segment 4i+2→4i+3. Six passes use all 24 points; for i
                // = 5 the last index is 23. The leading segment is COLLISION_NEAR, except for i =
                // 1 and 4, where it is COLLISION_NORMAL.
                var type1 = Phys.CollisionType.COLLISION_NEAR;
                if (i == 1 || i == 4) type1 = Phys.CollisionType.COLLISION_NORMAL;
                info.Add(new Dictionary<string, object>
                {
                    {"type", type1},
                    {"geom", "line"},
                    {"vec1", dots[i * 4]},
                    {"vec2", dots[i * 4 + 1]}
                });
                info.Add(new Dictionary<string, object>
                {
                    {"type", Phys.CollisionType.COLLISION_NORMAL},
                    {"geom", "line"},
                    {"vec1", dots[i * 4 + 1]},
                    {"vec2", dots[i * 4 + 2]}
                });
                // The trailing segment follows a mirrored rule: it is COLLISION_NORMAL only for i
                // = 0 and 3, and COLLISION_NEAR otherwise.
                var type2 = Phys.CollisionType.COLLISION_NEAR;
                if(i == 0 || i == 3) type2 = Phys.CollisionType.COLLISION_NORMAL;
                info.Add(new Dictionary<string, object>
                {
                    {"type", type2},
                    {"geom", "line"},
                    {"vec1", dots[i * 4 + 2]},
                    {"vec2", dots[i * 4 + 3]}
                });
                
                // Both ends of the middle segment are also added as NORMAL dots. The outer ends 4i
                // and 4i+3 get no dot inside the loop.
                info.Add(new Dictionary<string, object>
                {
                    {"type", Phys.CollisionType.COLLISION_NORMAL},
                    {"geom", "dot"},
                    {"vec", dots[i * 4 + 1]}
                });
                info.Add(new Dictionary<string, object>
                {
                    {"type", Phys.CollisionType.COLLISION_NORMAL},
                    {"geom", "dot"},
                    {"vec", dots[i * 4 + 2]}
                });
            }

            // Of the outer ends, only points 3, 4, 15 and 16 get NEAR dots, here. Points 0, 7, 8,
            // 11, 12, 19, 20 and 23 get no dot entry at all.
            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_NEAR},
                {"geom", "dot"},
                {"vec", dots[3]}
            });

            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_NEAR},
                {"geom", "dot"},
                {"vec", dots[4]}
            });

            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_NEAR},
                {"geom", "dot"},
                {"vec", dots[15]}
            });

            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_NEAR},
                {"geom", "dot"},
                {"vec", dots[16]}
            });

            //лузы
            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_OUT},
                {"geom", "dot"},
                {"vec", new MyVector2D(68.65f, 92.8f)},
                {"id", "p1"}
            });

            // Pocket centres are fixed coordinates, not entries of dots. The COLLISION_OUT entries
            // are the only ones carrying an "id", in order p1 to p6.
            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_OUT},
                {"geom", "dot"},
                {"vec", new MyVector2D(380.35f, 79.7f)},
                {"id", "p2"}
            });

            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_OUT},
                {"geom", "dot"},
                {"vec", new MyVector2D(692.25f, 92.8f)},
                {"id", "p3"}
            });

            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_OUT},
                {"geom", "dot"},
                {"vec", new MyVector2D(691.95f, 404.45f)},
                {"id", "p4"}
            });

            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_OUT},
                {"geom", "dot"},
                {"vec", new MyVector2D(380.1f, 420.5f)},
                {"id", "p5"}
            });
            info.Add(new Dictionary<string, object>
            {
                {"type", Phys.CollisionType.COLLISION_OUT},
                {"geom", "dot"},
                {"vec", new MyVector2D(67.7f, 406.5f)},
                {"id", "p6"}
            });
        }
    }
}
