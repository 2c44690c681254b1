/*
 * Pairs a ball with its id so that CollisionManager can sort and binary-search its list by id.
 */
using Shared;

namespace Phys
{
    public class IndBall
    {
        public int id;
        public PhysBall ball;
        public IndBall(int _id, PhysBall _ball)
        {
            id = _id;
            ball = _ball;
        }
    }
}
