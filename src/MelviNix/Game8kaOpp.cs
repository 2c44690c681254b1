/*
 * Starts an online eight-ball game with a 15-ball rack. The human plays on the left and a
 * RemoteController driven by the network receiver plays on the right; both are checked by the same
 * rules, CalcInsideBall and TypeBallCalculator. _rand0 seeds the ball placement: any value other
 * than -1 re-seeds the generator, so equal seeds give equal racks. With -1, setPosition keeps its
 * previous generator, or seeds a new one with -1 if none exists yet.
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
    public class Game8kaOpp
    {
        public static GameMain createGame(int location, int _cueId, GameNetReceive _gameNetReceive, int _rand0)
        {
            List<Dictionary<string, object>> collisionInfo = new List<Dictionary<string, object>>();
            CollisionInfo8ka.addCollisionInfo(collisionInfo);

            //создаем объекты, находящиеся нам столе
            List<FirstBallInfo> firstBallInfo = new List<FirstBallInfo>();
            int[] resTypeCount = new int[2];

            FirstBallPlacer8ka.setPosition(new Shared.MyVector2D(250, 250), new Shared.MyVector2D(550, 250), 15, _rand0, firstBallInfo, resTypeCount);
            GameMain game = new GameMain(firstBallInfo, collisionInfo, location);

            //создаем проверки ударов
            CalcInsideBall ins = new CalcInsideBall(game.world);
            TypeBallCalculator tbc = new TypeBallCalculator(game.world);

            QuestRulesDesc rules = QuestRulesInfo.getQuestRules(0, 3, 0, 0);

            QuestRules leftRules = new QuestRules("left", game.world, game.ctrl, ins, rules, tbc);
            QuestRules rigthRules = new QuestRules("right", game.world, game.ctrl, ins, rules, tbc);

            //создаем игроков
            IController hController = new UserController("left", "Player1", game.world);
            IController oppController = new RemoteController("right", "Player2", _gameNetReceive, false);

            // The cue id comes from the caller rather than from an AI descriptor, and no
            // CmdOppCueChanged command is sent here.
            GamePropertyCue c2 = GameProps.getByID(GamePropertyType.CUES, _cueId) as GamePropertyCue;

            oppController.setSpinCapability(c2.getSpin());
            oppController.setForceCapability(c2.getForce());

            game.addPlayer(hController, leftRules);
            game.addPlayer(oppController, rigthRules);
            FW.dispatchCmd(CmdDisplayNotification.init(NotificationType.START_INFO, TaskDesc.getTaskById("8ka", null)));

            return game;
        }
    }
}
