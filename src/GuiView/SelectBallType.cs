using UnityEngine;
using Framework;
using Bill.Game;

namespace GuiView
{
    /// <summary>
    /// Shows the ball group each player has as ball objects under GameScreen. Each type change
    /// replaces both balls, but a move onto the black replaces only that side's ball.
    /// </summary>
    public class SelectBallType
    {
        private GameObject vwrBall;
        private GameObject oppBall;

        private Transform parent;

        public SelectBallType()
        {
            parent = GameObject.Find("GameScreen").transform;
            FW.addCmdListener<CmdNVwrBallTypeChanged>(onCmdNVwrBallTypeChanged);    
        }

        private void onCmdNVwrBallTypeChanged(CmdNVwrBallTypeChanged _cmd)
        {
            // The previous balls are destroyed first, so repeated commands do not stack up
            // duplicate ball objects. A side's ball stays when the command is the other side's
            // move onto the black.
            if (null != vwrBall && _cmd.getBallType() != BallType.OPP_BLACK)
            {
                GameObject.Destroy(vwrBall);
            }

            if (null != oppBall && _cmd.getBallType() != BallType.BLACK)
            {
                GameObject.Destroy(oppBall);
            }

            switch (_cmd.getBallType())
            {
                case BallType.WHITE :
                    createBall(BallType.WHITE, true);
                    createBall(BallType.WHITE, false);
                    break;
            
                case BallType.MONOCHROMATIC:    
                    createBall(BallType.MONOCHROMATIC, true);
                    createBall(BallType.DICHROMATIC, false);
                    break;

                case BallType.DICHROMATIC:
                    createBall(BallType.DICHROMATIC, true);
                    createBall(BallType.MONOCHROMATIC, false);
                    break;

                case BallType.BLACK:
                    createBall(BallType.BLACK, true);
                    break;

                case BallType.OPP_BLACK:
                    createBall(BallType.BLACK, false);
                    break;
            }
        }

        private void createBall(BallType _bt, bool _bVwr)
        {
            string textureBallType = null;

            switch (_bt)
            {
                case BallType.WHITE:
                    textureBallType = "0";
                    break;
                case BallType.BLACK:
                    textureBallType = "8";
                    break;
                case BallType.MONOCHROMATIC:
                    textureBallType = "2";
                    break;
                case BallType.DICHROMATIC:
                    textureBallType = "9";
                    break;
                // Unknown types create nothing, and they also leave the matching field unchanged.
                default:
                    return;
            }

            
            GameObject ball = WndBalls.get().createBall(textureBallType);
            if (_bVwr)
            {
                vwrBall = ball;
            }
            else
            {
                oppBall = ball;
            }

            ball.name = (_bVwr ? "vwr" : "opp") + "BallType";
            ball.transform.parent = parent;
            // The viewer ball sits at x 190 and the opponent ball at x 290, both at the same
            // height.
            WndBalls.get().setBallPos(ball, _bVwr ? 190 : 290, 23.0f);
        }
    }
}
