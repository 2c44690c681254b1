/*
 * Starts a quest-style match against the AI. Rules and ball layout come from QuestRulesInfo for
 * the location, mode 2, number and complexity. The opponent's settings come from AiDescVs for the
 * location and complexity. Both players share one CalcInsideBall, and a TypeBallCalculator is
 * created only when the rules' condition is RULES_AI_SIMPLE2. After both players are added, the AI
 * cue's spin and force are applied, and two commands announce the cue and the quest description.
 */
using System.Collections.Generic;
using Rules;
using Interaction;
namespace MelviNix
{
    public class GameAiSimple
    {
        public static Game.GameMain createGame(int location, int num, int complex)
        {
            //создаем окружение (размер и столкновения со стенками)
            List<Dictionary<string, object>> collisionInfo = new List<Dictionary<string, object>>();
            CollisionInfo8ka.addCollisionInfo(collisionInfo);

            //создаем объекты, находящиеся нам столе
            List<FirstBallInfo> firstBallInfo = new List<FirstBallInfo>();

            //получаем правила для заданной игры
            Rules.QuestRulesDesc rules = QuestRulesInfo.getQuestRules(location, 2, num, complex);

            //устанавливаем позицию шаров
            QuestPositionInfo.setQuestPosition(firstBallInfo, collisionInfo, rules.position);
            // The game is created before the checkers, because they are built from game.world.
            Game.GameMain game = new Game.GameMain(firstBallInfo, collisionInfo, rules.rid);

            //создаем проверки ударов
            CalcInsideBall ins = new CalcInsideBall(game.world);
            TypeBallCalculator tbc = null;
            // Both QuestRules receive the same tbc, so either both sides have ball-type checking
            // or neither does.
            if (rules.condition == Rules.Condition.RULES_AI_SIMPLE2)
                tbc = new TypeBallCalculator(game.world); 

            QuestRules leftRules = new QuestRules("left", game.world, game.ctrl, ins, rules, tbc);
            QuestRules rigthRules = new QuestRules("right", game.world, game.ctrl, ins, rules, tbc);

            //создаем игроков
            IController controller1 = new UserController("left", "Player1", game.world);
            IController controller2;
            QuestAiDesc aiDesc = new AiDescVs().getQuestAiDesc(location, complex);
            controller2 = new AiController("right", "Player2", game.world, aiDesc);

            game.addPlayer(controller1, leftRules);
            game.addPlayer(controller2, rigthRules);

            //задаем кий опонента
            Bill.Game.GamePropertyCue c2 = Bill.Game.GameProps.getByID(Bill.Game.GamePropertyType.CUES, aiDesc.cueId) as Bill.Game.GamePropertyCue;
            // Cue capabilities are set after addPlayer here, whereas the 8ka factories set them
            // before adding the player.
            controller2.setSpinCapability(c2.getSpin());
            controller2.setForceCapability(c2.getForce());
            Framework.FW.dispatchCmd(Bill.Game.CmdOppCueChanged.init(c2));

            //информационное сообщение о начале игры
            Framework.FW.dispatchCmd(Bill.Game.CmdDisplayNotification.init(Bill.Game.NotificationType.START_INFO, rules.questDesc));
            return game;
        }
    }
}
