/*
 * Starts a single-player practice table with the standard walls and only ball 0, placed at (250,
 * 250). Rules come from QuestRulesInfo with mode 1 and zeros for the other arguments. One user
 * controller plays on the left, and the rules' quest description is shown at the start.
 */
using System.Collections.Generic;
using Game;
using Bill.Game;
using Framework;
using Shared;
using Interaction;
using Rules;
namespace MelviNix
{
    public class Training
    {
        //1 - обычный режим
        public static GameMain createGame(int location, int complex)
        {
            //создаем окружение (размер и столкновения со стенками)
            List<Dictionary<string, object>> collisionInfo = new List<Dictionary<string, object>>();
            CollisionInfo8ka.addCollisionInfo(collisionInfo);

            //создаем объекты, находящиеся нам столе
            List<FirstBallInfo> firstBallInfo = new List<FirstBallInfo>();

            //позиция шара
            firstBallInfo.Add(new FirstBallInfo(0, 0, new MyVector2D(250f, 250f)));

            // The third argument is the literal 1, not a value from the rules description.
            GameMain game = new GameMain(firstBallInfo, collisionInfo, 1);

            //установка правил
            Rules.QuestRulesDesc rules = QuestRulesInfo.getQuestRules(0, 1, 0, 0);
            
            CalcInsideBall ins = new CalcInsideBall(game.world);
            // null is passed where other factories pass a TypeBallCalculator, so no ball-type
            // calculator is created for a table holding only ball 0.
            QuestRules leftRules = new QuestRules("left", game.world, game.ctrl, ins, rules, null);

            //создаем игроков
            IController controller1 = new UserController("left", "Player1", game.world);
            game.addPlayer(controller1, leftRules);

            FW.dispatchCmd(CmdDisplayNotification.init(NotificationType.START_INFO, rules.questDesc));

            return game;
        }
    }
}
