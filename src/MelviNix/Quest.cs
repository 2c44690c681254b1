using System.Collections.Generic;
using Game;
using Bill.Game;
using Framework;
using Interaction;
using Rules;

namespace MelviNix
{
    /// <summary>
    /// This is a single-player quest with no opponent. The position and the message come from
    /// rules.
    /// </summary>
    public class Quest
    {
        //метод создает обычную игру типа квест с заранее выставленными правилами
        public static GameMain createGame(int location, int mode, int num, int complex)
        {
            //создаем окружение (размер и столкновения со стенками)
            List<Dictionary<string, object>> collisionInfo = new List<Dictionary<string, object>>();
            CollisionInfo8ka.addCollisionInfo(collisionInfo);

            //создаем объекты, находящиеся нам столе
            List<FirstBallInfo> firstBallInfo = new List<FirstBallInfo>();

            //получаем правила для заданной игры
            QuestRulesDesc rules = QuestRulesInfo.getQuestRules(location, mode, num, complex);

            //устанавливаем позицию шаров
            QuestPositionInfo.setQuestPosition(firstBallInfo, collisionInfo, rules.position);
            GameMain game = new GameMain(firstBallInfo, collisionInfo, rules.rid);

            //создаем проверки ударов
            CalcInsideBall ins = new CalcInsideBall(game.world);
            // With no type calculator, this game does not track solids and stripes.
            QuestRules leftRules = new QuestRules("left", game.world, game.ctrl, ins, rules, null);

            //создаем игроков
            IController controller1 = new UserController("left", "Player1", game.world);
            game.addPlayer(controller1, leftRules);

            //информационное сообщение о начале игры
            FW.dispatchCmd(CmdDisplayNotification.init(NotificationType.START_INFO, rules.questDesc));
            return game;
        }
    }
}
