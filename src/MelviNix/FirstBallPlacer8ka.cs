using System;
using System.Collections.Generic;
using System.Linq;
using Shared;
using UnityEngine;

namespace MelviNix
{
    //класс хранит информацию о первом ударе (треугольник левее позиции 8ки)
    public class FirstBallInfo
    {
        /// <summary>
        /// ballId and graphId are always set to the same number in this file: 0 is the cue ball, 8
        /// is the eight-ball.
        /// </summary>
        public int ballId;
        public int graphId;
        public MyVector2D pos;

        public FirstBallInfo(int _ballId, int _graphId, MyVector2D _pos)
        {
            ballId = _ballId;
            graphId = _graphId;
            pos = _pos;
        }
    }

    //класс представлет расположение шаров на бильярдном столе для кеждого удара
    public class FirstBallPlacer8ka
    {
        /// <summary>
        /// alfa is sqrt(3)/2, rounded to 6 digits, which is about 0.866025. It is the spacing
        /// between rack rows for touching balls: row step = 0.866 × 23 ≈ 19.92.
        /// </summary>
        static float alfa = UsefulFunc.toPrecision(Mathf.Sqrt(3f) / 2f, 6);
        static float ballSpreadDiam = 23f;

        //случайное число с мин по макс
        static float randPlace(float _fMin, float _fMax, System.Random _rnd)
        {
            return _fMin + (_fMax - _fMin) * (float)_rnd.NextDouble();
        }

        //случайный индекс от 0 до _c, не включая _c
        static int randIndex(int _c, System.Random _rnd)
        {
            return _rnd.Next(_c);
        }

        /// <summary>
        /// rnd is shared across calls and is re-created when _rand0 != -1. With -1 it reuses
        /// the previous generator, or creates one from _rand0 if none exists yet.
        /// </summary>
        static System.Random rnd;

        // _rand0 == -1 - не случайная расстановка шаров
        public static void setPosition(MyVector2D r0, MyVector2D r1, int numBalls, int _rand0, List<FirstBallInfo> resInfo, int[] typeCount)
        {
            // A fixed seed gives the same rack on every peer, which is what keeps an online game
            // in sync.
            if (_rand0 != -1 || rnd == null)
            {
                rnd = new System.Random(_rand0);
            }

            List<MyVector2D> ballsPos = new List<MyVector2D>();

            //сетка позиций для шаров
            int l = 0; 
            int k = 0;

            // The apex of the rack is jittered by ±5.75 in x and ±1.4375 in y.
            r1.x += randPlace(-ballSpreadDiam / 4, ballSpreadDiam / 4, rnd);
            r1.y += randPlace(-ballSpreadDiam / 16, ballSpreadDiam / 16, rnd);

            // Row l holds l+1 balls, centred on r1.y. Rows are added until the total reaches
            // numBalls, so the last row may overshoot: 6 balls fill rows 0–2 exactly, and 15 fill
            // rows 0–4.
            do
            {
                k = 0;
                for (; k <= l; k++)
                {
                    MyVector2D vt = new MyVector2D(0, 0);
                    // Each ball gets a ±0.2 jitter so the rack is not perfectly symmetric when it
                    // is broken.
                    vt.setTo(
                            r1.x + l * alfa * ballSpreadDiam + randPlace(-0.2f, 0.2f, rnd),
                            r1.y + (k - l / 2f) * ballSpreadDiam + randPlace(-0.2f, 0.2f, rnd)
                    );
                    ballsPos.Add(vt);
                }
                l++;
            } while (ballsPos.Count < numBalls);

            //биток 0 = примишил
            resInfo.Add(new FirstBallInfo(0, 0, r0));
            //8ка - стандартно по центру
            resInfo.Add(new FirstBallInfo(8, 8, ballsPos[4]));
            // Index 4 is the middle of the third row, so numBalls must be at least 5.
            ballsPos.RemoveAt(4);

            //остальные шары
            int solidCount = 0;
            int stripeCount = 0;

            List<int> aibId = new List<int>();
            // The pool pairs solid i+1 with stripe i+9. numBalls 15 gives 1–7 and 9–15; numBalls 6
            // gives 1–3 and 9–11.
            for (int i = 0; i < Mathf.FloorToInt(numBalls / 2f); i++)
            {
                aibId.Add(i + 1);
                aibId.Add(i + 9);
            }
            // Each rack spot takes a random id without replacement. The pool must hold at least
            // ballsPos.Count ids, which is numBalls-1 after the eight is removed.
            for (k = 0; k < ballsPos.Count; k++)
            {
                int randIndi = randIndex(aibId.Count, rnd);
                int id = aibId[randIndi];
                aibId.RemoveAt(randIndi);

                resInfo.Add(new FirstBallInfo(id, id, ballsPos[k]));

                if (Rules.BallTypes.getBallType(id) == Rules.BallType.BALL_SOLID) solidCount++;
                if (Rules.BallTypes.getBallType(id) == Rules.BallType.BALL_STRIPE) stripeCount++;
            }

            // typeCount must have length 2 or more: index 0 holds the solid count and index 1 the
            // stripe count.
            typeCount[0] = solidCount;
            typeCount[1] = stripeCount;
        }
    }
}
