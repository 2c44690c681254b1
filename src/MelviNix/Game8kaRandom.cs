/*
 * Starts an offline eight-ball game against a RandomController, using the same table, 15-ball
 * rack, shared rules and checkers as the online variant. The rack is always built with seed 0,
 * while the opponent takes its seed from the static startRand counter.
 */
using System.Collections.Generic;
using Rules;
using Interaction;
using Game;
using Bill.Game;
using Framework;
using View;

namespace MelviNix
{
    public class Game8kaRandom
    {
        /// <summary>
        /// This counter is shared by all games in the process. It starts at 270 and rises by one
        /// per createGame call, so the first opponent gets 270, the next 271, and so on.
        /// </summary>
        private static int startRand = 270;

        public static GameMain createGame(int location, int _cueId, GameNetReceive _gameNetReceive)
        {
            List<Dictionary<string, object>> collisionInfo = new List<Dictionary<string, object>>();
            CollisionInfo8ka.addCollisionInfo(collisionInfo);

            //создаем объекты, находящиеся нам столе
            List<FirstBallInfo> firstBallInfo = new List<FirstBallInfo>();
            int[] resTypeCount = new int[2];

            // Seed 0 re-seeds setPosition's Random on every call, so each game here starts from
            // the same layout and only the opponent's seed varies.
            FirstBallPlacer8ka.setPosition(new Shared.MyVector2D(250, 250), new Shared.MyVector2D(550, 250), 15, 0, firstBallInfo, resTypeCount);
            GameMain game = new GameMain(firstBallInfo, collisionInfo, location);

            //создаем проверки ударов
            CalcInsideBall ins = new CalcInsideBall(game.world);
            TypeBallCalculator tbc = new TypeBallCalculator(game.world);

            QuestRulesDesc rules = QuestRulesInfo.getQuestRules(0, 3, 0, 0);

            QuestRules leftRules = new QuestRules("left", game.world, game.ctrl, ins, rules, tbc);
            QuestRules rigthRules = new QuestRules("right", game.world, game.ctrl, ins, rules, tbc);

            //создаем игроков
            IController hController = new UserController("left", "Player1", game.world);
            IController oppController = new RandomController("right", "Player2", game.world, false, startRand);

            GamePropertyCue c2 = GameProps.getByID(GamePropertyType.CUES, _cueId) as GamePropertyCue;

            oppController.setSpinCapability(c2.getSpin());
            oppController.setForceCapability(c2.getForce());

            // The increment comes after the controller is created, so the current game keeps the
            // value it was built with.
            startRand++;

            game.addPlayer(hController, leftRules);
            game.addPlayer(oppController, rigthRules);
            FW.dispatchCmd(CmdDisplayNotification.init(NotificationType.START_INFO, TaskDesc.getTaskById("8ka", null)));

            return game;
        }
    }
}
