/*
 * Holds the dots, lines and balls, the balls kept sorted by id, and keeps each ball's nearest
 * predicted event in ball.nearCp. findBallNearestCollision fills one ball's point, updateAllBall
 * does this for every ball, and updateBallCollision does it for one ball and the balls whose
 * nearest event names it. findNearestCollisionThrowBalls then picks the earliest point across all
 * balls.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace Phys
{
    public class CollisionManager
    {
        private BallComparer bComp = new BallComparer();

        private List<IndBall> ballsArr;
        private List<Line> lines;
        private List<Dot> dots;

        public CollisionManager()
        {
            ballsArr = new List<IndBall>();
            lines = new List<Line>();
            dots = new List<Dot>();
        }

        public List<IndBall> getBalls5()
        {
            return ballsArr;
        }

        public PhysBall getBallById(int _id)
        {
            foreach (IndBall ib in ballsArr)
            {
                if (_id == ib.id)
                {
                    return ib.ball;
                }
            }
            return null;
        }

        /// <summary>
        /// Each row must have a "geom" key. "dot" rows read "vec", "type" and an optional "id"
        /// (String.Empty when absent), and "line" rows read "vec1", "vec2" and "type". Other geom
        /// values are skipped, and "type" must hold a boxed int or the cast throws.
        /// </summary>
        public void createField(List<Dictionary<string, object>> _info)
        {
            foreach (Dictionary<string, object> row in _info)
            {
	            var str = row["geom"] as string;
	            if (str == "dot")
                {
                    dots.Add(new Dot((row["vec"] as MyVector2D).x, (row["vec"] as MyVector2D).y, (CollisionType)((int)row["type"]), row.ContainsKey("id") ? row["id"] as string : String.Empty));
                }
                else if (str == "line")
                {
                    lines.Add(new Line((row["vec1"] as MyVector2D).x, (row["vec1"] as MyVector2D).y, (row["vec2"] as MyVector2D).x, (row["vec2"] as MyVector2D).y, (CollisionType)((int)row["type"])));
                }
            }
        }
        
        public void createBall(int _id, float _radius)
        {
            ballsArr.Add(new IndBall(_id, new PhysBall(_id, _radius)));
            // Sorting after each add keeps ballsArr ordered by id, which removeBall's BinarySearch
            // relies on.
            ballsArr.Sort(bComp);
        }

        public void removeBall(int _id)
        {
            // An absent id makes BinarySearch return a negative index, and RemoveAt then throws
            // ArgumentOutOfRangeException. With duplicate ids, any one of the matches may be
            // removed.
            int index = ballsArr.BinarySearch(new IndBall(_id, null), bComp);
            ballsArr.RemoveAt(index);
        }

        public void setBallPosition(int _id, float _x, float _y)
        {
            PhysBall ball = getBallById(_id);
            ball.setR0(_x,_y);
        }
        
        public CollisionPoint findNearestCollisionThrowBalls()
        {
            if (ballsArr.Count == 0) return null;

            // Returns the ball's own nearCp object, not a copy. On equal times the earlier entry,
            // which has the lower id, wins.
            CollisionPoint res = ballsArr[0].ball.nearCp;
            for (int j = 1; j < ballsArr.Count; j++)
            {
                if (ballsArr[j].ball.nearCp.t < res.t)
                {
                    res = ballsArr[j].ball.nearCp;
                }
            }
            return res;
        }

        public void updateAllBall(float _oldt)
        {
            for (int i = 0; i < ballsArr.Count; i++)
            {
                PhysBall curBall = ballsArr[i].ball;
                findBallNearestCollision(curBall, _oldt);
            }
        }

        public void updateBallCollision(PhysBall _ball, float _oldt)
        {
            for (int i = 0; i < ballsArr.Count; i++)
            {
                // A recorded nearest event that names _ball depends on _ball's motion, so that
                // ball is recomputed along with _ball itself.
                if (ballsArr[i].ball.getNearestBallID() == _ball.id)
                {
                    findBallNearestCollision(ballsArr[i].ball, _oldt);
                }
            }
            findBallNearestCollision(_ball, _oldt);
        }

        public void findBallNearestCollision(PhysBall _ball, float _oldt)
        {
            // Anything later than _oldt + 20000 is not considered. The agents overwrite nearCp
            // when their time is not later than its t, so with the order stop, dots, lines, balls,
            // the later kind wins on equal times. If nothing is found, t stays at this horizon and
            // bodyA and bodyB keep their earlier values.
            _ball.nearCp.t = _oldt + 20000.0f;

            /*ball remains stopped*/
            if (_ball.getStopTime2() >= 0 && _ball.getStopTime2() <= _ball.nearCp.t)
            {
                _ball.nearCp.bodyA = _ball;
                _ball.nearCp.bodyB = new Stop();
                _ball.nearCp.t = _ball.getStopTime2();
            }

            foreach (Dot d in dots)
            {
                CollisionAgents.ballDotCollision(_ball, d, _ball.nearCp, _oldt);
            }

            foreach (Line l in lines)
            {
                CollisionAgents.ballLineCollision(_ball, l, _ball.nearCp, _oldt);
            }

            int i1 = _ball.id;
            for (int s = 0; s < ballsArr.Count; s++)
            {
                int i2 = ballsArr[s].id;
                if (i1 != i2)
                {
                    CollisionAgents.ballBallCollision2(_ball, ballsArr[s].ball, _ball.nearCp, _oldt);
                }
            }
        }

        public bool findStopCollision(PhysBall _ball)
        {
            // Unlike findBallNearestCollision, this applies no horizon and accepts any stop time
            // of zero or later at precision 6.
            if (UsefulFunc.greaterEq(_ball.getStopTime2(), 0, 6))
            {
                _ball.nearCp.bodyA = _ball;
                _ball.nearCp.bodyB = new Stop();
                _ball.nearCp.t = _ball.getStopTime2();
                return true;
            }
            return false;
        }

        public void destroy()
        {
            lines = null;
            dots = null;
            // Balls are destroyed before the list is dropped; after destroy, any method that reads
            // these lists throws.
            for (int i = 0; i < ballsArr.Count; i++)
            {
                PhysBall curBall = ballsArr[i].ball;
                curBall.destroy();
            }
            ballsArr = null;
        }
    }

    public class BallComparer : IComparer<IndBall>
    {
        public int Compare(IndBall x, IndBall y)
        {
            // Orders by ascending id; equal ids compare as 0.
            if (x.id == y.id) return 0;

            if (x.id < y.id) return -1;
            else return 1;
        }
    }
}
