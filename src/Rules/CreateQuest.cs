/*
 * Static factories that turn a quest Condition and the placer and start enums into the rule pieces
 * QuestRules wires together. These are start controllers, ball placers, type selecters, foul
 * containers and success containers. Each factory compares the enum against known values. It then
 * falls back to SimpleStart, SimpleBallPlacer or SimpleTypeSelecter, or returns null for
 * conditions without a branch. createFoulCase and createSuccessCase can also overwrite the
 * caller's questInfo through their ref parameter. QuestRules calls the foul factory first, so an
 * assignment in createSuccessCase replaces one made in createFoulCase.
 */
using Phys;
using Interaction;

namespace Rules
{
    public class CreateQuest
    {
        public CreateQuest()
        {
        }

        /// <summary>
        /// Only START_PLACER yields a PlacerStart. Every other StartType gives a SimpleStart, and
        /// both receive true as their second argument.
        /// </summary>
        public static IStartController createStartController(StartType _startType, IController _ctrl)
        {
            if (_startType == StartType.START_PLACER)
            {
                return new PlacerStart(_ctrl, true);
            }
            return new SimpleStart(_ctrl, true);
        }						

        public static IFoulPlacer createPlacerController(
                    PhysWorld _world,
                    CalcInsideBall _calcInsideBall,
                    BallPlacer _type
        )
        {
            // Any BallPlacer value other than PLACE_PREVIOUS and PLACE_ADD_BALL ends in the
            // SimpleBallPlacer default below.
            if (_type == BallPlacer.PLACE_PREVIOUS)
            {
                return new PreviousBallPlacer(_world, _calcInsideBall);
            }
            if (_type == BallPlacer.PLACE_ADD_BALL)
            {
                // AddBallPlacer places a ball inside its constructor, so choosing PLACE_ADD_BALL
                // puts a ball on the table right here.
                return new AddBallPlacer(_world);
            }
            return new SimpleBallPlacer(_world, _calcInsideBall); //PLACE_SIMPLE;
        }

        public static ITypeSelecter createTypeSelectCase(
                TypeBallCalculator _typeCalc,
                Condition _questType,
                int _targetBall,
                int _targetBallStripe
        )
        {
            // Only RULES_8BALL and RULES_AI_SIMPLE2 get a selecter that uses the type calculator.
            // Every other condition gets a SimpleTypeSelecter built with no arguments.
            if (_questType == Condition.RULES_8BALL)
            {
                return new BallTypeSelecter(_typeCalc, _targetBall, _targetBallStripe);
            }
            if (_questType == Condition.RULES_AI_SIMPLE2)
            {
                // Passes _targetBall as both target arguments.
                return new Vs2TypeSelecter(_typeCalc, _targetBall, _targetBall);
            }
            return new SimpleTypeSelecter();
        }

        /// <summary>
        /// Builds a FoulCaseContainer with one foul check per element for the given condition.
        /// Returns null for conditions with no branch below.
        /// </summary>
        public static IFoulCase createFoulCase(
                    global::Phys.PhysWorld _world,
                    IGameRules _rules,
                    Condition _questType,
                    int _foulCount,
                    CalcInsideBall _calcInsideBall,
                    int _targetBall,
                    int _targetBallStripe,
                    PointCalculation _point,
                    TypeBallCalculator _typeCalc,
                    IController _ctrl,
                    ref IQuestInfo questInfo
        )
        {
            if (_questType == Condition.SIMPLE_INSIDE || _questType == Condition.SIMPLE_INSIDE_P1P)
            {
                IFoulCase foulCase = new FoulCaseContainer(-1);
                ((FoulCaseContainer)foulCase).addElem(new WhiteInside(_world));
                // Kept in a local so that the QuestInfoShoots display is built on this same
                // TotalMoveLimit instance.
                TotalMoveLimit imOut = new TotalMoveLimit(_rules, _foulCount, false);
                ((FoulCaseContainer)foulCase).addElem(imOut);
                questInfo = new QuestInfoShoots(imOut);
                return foulCase;
            }
            else if (_questType == Condition.ALWAYS_INSIDE)
            {
                // ALWAYS_INSIDE sets questInfo to QuestInfoNone. The success factory does not set
                // questInfo for this condition, so that value stays.
                IFoulCase foulCase = new FoulCaseContainer(-1);
                ((FoulCaseContainer)foulCase).addElem(new WhiteInside(_world));
                ((FoulCaseContainer)foulCase).addElem(new AlwaysInside(_calcInsideBall));
                questInfo = new QuestInfoNone();
                return foulCase;
            }
            else if (_questType == Condition.SOLID_INSIDE)
            {
                // SOLID_INSIDE does not set questInfo here. The success branch for this condition
                // supplies QuestInfoBalls.
                IFoulCase foulCase = new FoulCaseContainer(-1);
                ((FoulCaseContainer)foulCase).addElem(new WhiteInside(_world));
                // The third argument is true only in this branch; SIMPLE_INSIDE and
                // SIMPLE_INSIDE_POINTS pass false.
                TotalMoveLimit imOut = new TotalMoveLimit(_rules, _foulCount, true);
                ((FoulCaseContainer)foulCase).addElem(imOut);
                OneTypeCollide cont = new OneTypeCollide(_world);
                // Restricted to solids here. The 8-ball and AI branches leave OneTypeCollide
                // without a type until QuestRules.setBallType supplies one.
                cont.setBallType(BallType.BALL_SOLID);
                ((FoulCaseContainer)foulCase).addElem(cont);
                return foulCase;
            }
            else if (_questType == Condition.SIMPLE_INSIDE_POINTS)
            {
                // The points quest has no WhiteInside check. Its fouls come from the move limit
                // and from PointFoul, which shares the PointCalculation with QuestRules.
                IFoulCase foulCase = new FoulCaseContainer(-1);
                ((FoulCaseContainer)foulCase).addElem(new TotalMoveLimit(_rules, _foulCount, false));
                ((FoulCaseContainer)foulCase).addElem(new PointFoul(_world, _calcInsideBall, _targetBall, _point));
                return foulCase;
            }
            else if (_questType == Condition.RULES_8BALL)
            {
                // This is the only branch that hands the controller to a foul check, through
                // BlackInside. It also builds NeedWallFoul with true, where RULES_AI_SIMPLE2 uses
                // false.
                IFoulCase foulCase = new FoulCaseContainer(-1);
                ((FoulCaseContainer)foulCase).addElem(new WhiteInside(_world));
                ((FoulCaseContainer)foulCase).addElem(new BlackInside(_world, _calcInsideBall, _ctrl));
                ((FoulCaseContainer)foulCase).addElem(new OneTypeCollide(_world));
                ((FoulCaseContainer)foulCase).addElem(new NeedWallFoul(_world, true));
                return foulCase;
            }
            else if (_questType == Condition.RULES_AI_SIMPLE2)
            {
                // Adds OneTypeLastInside, driven by the shared TypeBallCalculator and the target
                // ball.
                IFoulCase foulCase = new FoulCaseContainer(-1);
                ((FoulCaseContainer)foulCase).addElem(new WhiteInside(_world));
                ((FoulCaseContainer)foulCase).addElem(new OneTypeCollide(_world));
                ((FoulCaseContainer)foulCase).addElem(new OneTypeLastInside(_typeCalc, _targetBall));
                ((FoulCaseContainer)foulCase).addElem(new NeedWallFoul(_world, false));
                return foulCase;
            }
            else if (_questType == Condition.RULES_AI_SIMPLE)
            {
                // RULES_AI_SIMPLE checks only for the white ball going in.
                IFoulCase foulCase = new FoulCaseContainer(-1);
                ((FoulCaseContainer)foulCase).addElem(new WhiteInside(_world));
                return foulCase;                
            }
            return null;
        }
        
        /// <summary>
        /// Builds the SuccessCaseContainer for the condition, or returns null if no branch matches.
        /// SIMPLE_INSIDE, SIMPLE_INSIDE_P1P and SIMPLE_INSIDE_POINTS leave questInfo untouched, so
        /// whatever createFoulCase set remains.
        /// </summary>
        public static ISuccessCase createSuccessCase(
                    global::Phys.PhysWorld _world,
                    CalcInsideBall _calcInsideBall,
                    Condition _questType,
                    int _targetBall,
                    int _targetBallStripe,
                    PointCalculation _point,
                    ref IQuestInfo questInfo,
                    string _userTablePos
        )
        {
            if (_questType == Condition.SIMPLE_INSIDE || _questType == Condition.ALWAYS_INSIDE || _questType == Condition.SIMPLE_INSIDE_P1P)
            {
                ISuccessCase successCase = new SuccessCaseContainer();
                ((SuccessCaseContainer)successCase).addElem(new SimpleInside(_calcInsideBall, _questType == Condition.SIMPLE_INSIDE_P1P));
                TotalInside totalInside = new TotalInside(_world, _calcInsideBall, _targetBall);
                ((SuccessCaseContainer)successCase).addElem(totalInside);

                return successCase;
            }
            if (_questType == Condition.SIMPLE_INSIDE_POINTS)
            {
                ISuccessCase successCase = new SuccessCaseContainer();
                ((SuccessCaseContainer)successCase).addElem(new SimpleInside(_calcInsideBall, false));
                // PointSuccess shares the same PointCalculation that QuestRules subscribes to its
                // success events.
                PointSuccess cont = new PointSuccess(_world, _calcInsideBall, _targetBall, _point);
                ((SuccessCaseContainer)successCase).addElem(cont);

                return successCase;
            }
            if (_questType == Condition.SOLID_INSIDE)
            {
                ISuccessCase successCase = new SuccessCaseContainer();
                OneTypeInside oti = new OneTypeInside(_calcInsideBall);
                oti.setBallType(BallType.BALL_SOLID);
                ((SuccessCaseContainer)successCase).addElem(oti);

                // Kept in a local so QuestInfoBalls can be built on the same TypeTotalInside
                // instance.
                TypeTotalInside hali = new TypeTotalInside(_world, _calcInsideBall, _targetBall);
                hali.setBallType(BallType.BALL_SOLID);
                ((SuccessCaseContainer)successCase).addElem(hali);
                questInfo = new QuestInfoBalls(hali, _userTablePos);
                return successCase;
            }
            else if (_questType == Condition.RULES_8BALL)
            {
                ISuccessCase successCase = new SuccessCaseContainer();
                OneTypeInside otb = new OneTypeInside(_calcInsideBall);
                // BALL_NONE leaves the group open. It is replaced when QuestRules.setBallType
                // forwards the user's chosen type.
                otb.setBallType(BallType.BALL_NONE);
                ((SuccessCaseContainer)successCase).addElem(otb);
                questInfo = new QuestInfo8ka(_userTablePos);
                return successCase;
            }
            else if (_questType == Condition.RULES_AI_SIMPLE2)
            {
                ISuccessCase successCase = new SuccessCaseContainer();
                // Differs from the 8-ball branch by the extra true argument and by also adding a
                // TypeTotalInside.
                OneTypeInside otb = new OneTypeInside(_calcInsideBall, true);
                otb.setBallType(BallType.BALL_NONE);
                ((SuccessCaseContainer)successCase).addElem(otb);

                TypeTotalInside hali = new TypeTotalInside(_world, _calcInsideBall, _targetBall);
                hali.setBallType(BallType.BALL_NONE);
                ((SuccessCaseContainer)successCase).addElem(hali);

                questInfo = new QuestInfo8ka(_userTablePos);
                return successCase;
            }
            else if (_questType == Condition.RULES_AI_SIMPLE)
            {
                ISuccessCase successCase = new SuccessCaseContainer();
                ((SuccessCaseContainer)successCase).addElem(new SimpleInside(_calcInsideBall, true));
                TotalInside totalInside = new TotalInside(_world, _calcInsideBall, _targetBall);
                ((SuccessCaseContainer)successCase).addElem(totalInside);
                // QuestInfoVs is built on the same TotalInside instance added to the container.
                questInfo = new QuestInfoVs(totalInside, _userTablePos);
                return successCase;			
            }
            return null;
        }

        public static IQuestInfo createQuestInfo(Condition _questType)
        {
            // Returns null for every condition; QuestRules does not call this method.
            return null;
        }
    }
}
