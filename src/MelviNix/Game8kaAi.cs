/*
 * Starts an eight-ball game against the computer, and can later swap that computer opponent.
 * createGame places 6 or 15 balls with seed 0, builds shared rule checkers for both sides, and
 * puts the human on the left and an AiController on the right. The AiController's descriptor comes
 * from AiDesc8ka for the given location. createAiController repeats the AI and cue setup for a
 * running game and passes the new controller to replaceOppController.
 */
using Bill.Game;
using Framework;
using Game;
using Interaction;
using Rules;
using System.Collections.Generic;
using View;

namespace MelviNix
{
    public class Game8kaAi
    {
        //GAME8KA_SIMPLE - шарами, которые будут иметь значение, отмечаются 1-7 шары
        //GAME8KA_FREE - шарами, которые будут иметь значение, будут отмечены все шары
        //GAME8KA_BEAT_FREE - шарами, которые будут иметь значение, будут отмечены все шары
        public static GameMain createGame(int location, Game8kaType _type)
        {
            List<Dictionary<string, object>> collisionInfo = new List<Dictionary<string, object>>();
            CollisionInfo8ka.addCollisionInfo(collisionInfo);

            //создаем объекты, находящиеся нам столе
            List<FirstBallInfo> firstBallInfo = new List<FirstBallInfo>();
            int[] resTypeCount = new int[2];

            // A seed of 0 is not -1, so setPosition re-creates its shared Random with seed 0 and
            // builds the same rack each time. GAME8KA_SIMPLE asks for 6 balls; every other type
            // asks for 15.
            if (_type == Game8kaType.GAME8KA_SIMPLE) FirstBallPlacer8ka.setPosition(new Shared.MyVector2D(250, 250), new Shared.MyVector2D(550, 250), 6, 0, firstBallInfo, resTypeCount);
            else FirstBallPlacer8ka.setPosition(new Shared.MyVector2D(250, 250), new Shared.MyVector2D(550, 250), 15, 0, firstBallInfo, resTypeCount);

            GameMain game = new GameMain(firstBallInfo, collisionInfo, 1);

            //создаем проверки ударов
            CalcInsideBall ins = new CalcInsideBall(game.world);
            TypeBallCalculator tbc = new TypeBallCalculator(game.world);

            QuestRulesDesc rules = QuestRulesInfo.getQuestRules(0, 3, 0, 0);

            // Both sides share one CalcInsideBall, one TypeBallCalculator and the same rules
            // description.
            QuestRules leftRules = new QuestRules("left", game.world, game.ctrl, ins, rules, tbc);
            QuestRules rigthRules = new QuestRules("right", game.world, game.ctrl, ins, rules, tbc);
            
            //создаем игроков
            IController hController = new UserController("left", "Player1", game.world);
            IController aiController;
            QuestAiDesc aiDesc = new AiDesc8ka().getQuestAiDesc(location);
            
            aiController = new AiController("right", "Player2", game.world, aiDesc);

            // The cue id comes from the AI descriptor, so it follows the location; for example,
            // location 2 loads cue 3. If the property is not a GamePropertyCue, c2 is null and the
            // next line throws.
            GamePropertyCue c2 = GameProps.getByID(GamePropertyType.CUES, aiDesc.cueId) as GamePropertyCue;

            aiController.setSpinCapability(c2.getSpin());
            aiController.setForceCapability(c2.getForce());
            // This command announces the opponent's cue; createAiController sends it again when
            // the opponent is swapped.
            FW.dispatchCmd(CmdOppCueChanged.init(c2));

            game.addPlayer(hController, leftRules);
            game.addPlayer(aiController, rigthRules);
            FW.dispatchCmd(CmdDisplayNotification.init(NotificationType.START_INFO, TaskDesc.getTaskById("8ka", null)));

            return game;
        }
        
        //меняет AI контроллер в игре 8ка
        public static void createAiController(int location, GameMain game)
        {
            // Uses the same location mapping as createGame, so passing a different location
            // changes the right side's AI settings and cue.
            QuestAiDesc aiDesc = new AiDesc8ka().getQuestAiDesc(location);
            IController aiController = new AiController("right", "Player2", game.world, aiDesc);

            GamePropertyCue c2 = GameProps.getByID(GamePropertyType.CUES, aiDesc.cueId) as GamePropertyCue;

            aiController.setSpinCapability(c2.getSpin());
            aiController.setForceCapability(c2.getForce());
            FW.dispatchCmd(CmdOppCueChanged.init(c2));

            game.replaceOppController(aiController);
        }
    }
}
