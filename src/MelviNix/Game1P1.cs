/*
 * Sets up a networked 1P1 game. qInfo supplies the location, mode, number and complexity, which
 * select the quest rules and the ball layout. Only the left side gets QuestRules. The right side
 * is a RemoteController fed by the given network receiver, with spin and force taken from the
 * opponent's cue. A start notification showing the round and the shot count is dispatched before
 * the game is returned.
 */
using Bill.Game;
using Framework;
using Interaction;
using Rules;
using System.Collections.Generic;
using View;

namespace MelviNix
{
    public class Game1P1
    {
        //метод создает игру типа 1P1
        public static Game.GameMain createGame(int[] qInfo, int _lastShoots, int _round, GameNetReceive _gameNetReceive, int _oppCueId)
        {
            // qInfo needs at least four entries, read by fixed index 0 to 3.
            int location  = qInfo[0];
            int mode      = qInfo[1];
            int num       = qInfo[2];
            int complex   = qInfo[3];

            //создаем окружение (размер и столкновения со стенками)
            List<Dictionary<string, object>> collisionInfo = new List<Dictionary<string, object>>();
            CollisionInfo8ka.addCollisionInfo(collisionInfo);

            //создаем объекты, находящиеся нам столе
            List<FirstBallInfo> firstBallInfo = new List<FirstBallInfo>();

            //получаем правила для заданной игры
            Rules.QuestRulesDesc rules = QuestRulesInfo.getQuestRules(location, mode, num, complex);

            // Two values from the rules table are overridden: the condition is forced to
            // SIMPLE_INSIDE_P1P, and maxFoul is set to the remaining shots.
            rules.condition = Rules.Condition.SIMPLE_INSIDE_P1P;
            rules.maxFoul = _lastShoots;

            //устанавливаем позицию шаров
            QuestPositionInfo.setQuestPosition(firstBallInfo, collisionInfo, rules.position);
            Game.GameMain game = new Game.GameMain(firstBallInfo, collisionInfo, rules.rid);
            QuestRules leftRules     = new QuestRules("left", game.world, game.ctrl, new CalcInsideBall(game.world), rules, null);

            IController controller1 = new UserController("left", "Player1", game.world);
            IController controller2 = new RemoteController("right", "Player2", _gameNetReceive, true);

            // The as cast yields null when the property is not a GamePropertyCue; in that case
            // c2.getSpin() throws NullReferenceException.
            GamePropertyCue c2 = GameProps.getByID(GamePropertyType.CUES, _oppCueId) as GamePropertyCue;
            controller2.setSpinCapability(c2.getSpin());
            controller2.setForceCapability(c2.getForce());

            game.add2Player(controller1, controller2, leftRules);

            //информационное сообщение о начале игры
            NotificationType notType = 0;
            string taskName = "1P1";

            Dictionary<string, int> dict = new Dictionary<string, int>();
            dict.Add("round", _round);
            // Example: with _lastShoots = 2, maxFoul is 2 but the notification shows 3 shots.
            dict.Add("shots", (_lastShoots + 1));
            
            FW.dispatchCmd(CmdDisplayNotification.init(notType, TaskDesc.getTaskById(taskName, dict)));

            return game;
        }
    }
}
