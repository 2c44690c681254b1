/*
 * Rule set for quests. The constructor builds the foul case, success case, ball placers, start
 * controllers, type selecter and quest-info display from a QuestRulesDesc via CreateQuest, and
 * subscribes to their events. Each move, startMove_rules resets foul and success state, picks the
 * foul or normal start controller from prevFoul, and primes both cases. On EventBallAllStop, fouls
 * are closed, balls placed, success evaluated and EventRulesSuccess dispatched. finalizeMove then
 * turns the stored state into a loss, next-player or win event. Fouls merge by keeping the highest
 * foul state and the description of highest priority.
 */
using Framework;
using Interaction;
using Phys;
using System.Collections.Generic;
using UnityEngine;


namespace Rules
{
    public class QuestRules : IGameRules
    {
        private bool isActive;
        private bool prevFoul;

        /// <summary>
        /// 0 means no foul. finalizeMove treats 2 as a loss and 1 as passing the turn, and
        /// onBallAllStop uses the foul placer for 1 and up. Within a move it is only ever raised.
        /// </summary>
        private int foulState;
        /// <summary>
        /// Description id of the highest-priority foul that had one this move, or -1 when none. It
        /// is saved together with that foul's priority and extra info.
        /// </summary>
        private int foulDescId3;
        private Dictionary<string, int> foulExtInfo3;
        private FoulPriority foulCurrPriority3;
        private IFoulCase currFoulCase;

        private SuccessState successState;
        private ISuccessCase currSuccessCase;

        private IStartController normalStartController;
        private IStartController foulStartController;

        private PhysWorld world;

        private IFoulPlacer foulBallPlacer;
        private IFoulPlacer normalBallPlacer;

        private PointCalculation pointCalc;

        private ITypeSelecter typeSelecter;

        private IQuestInfo questInfo;

        private TypeBallCalculator typeCalc;
        private CalcInsideBall calcInsideBall;

        public QuestRules(
                string _userTablePos,
                PhysWorld _world,
                IController _ctrl,
                CalcInsideBall _calcInsideBall,
                QuestRulesDesc rulesDesc,
                TypeBallCalculator _typeCalc = null
        ) : base(_userTablePos)
        {
            typeCalc = _typeCalc;
            calcInsideBall = _calcInsideBall;
            world = _world;
            world.addEventListener<EventBallAllStop>(onBallAllStop);

            questInfo = null;

            pointCalc = null;
            // Only the points quest gets a PointCalculation. It listens to this object's
            // EventRulesSuccess, so it is updated on every active ball stop.
            if (rulesDesc.condition == Condition.SIMPLE_INSIDE_POINTS)
            {
                pointCalc = new PointCalculation(_world, this, rulesDesc.needPoints);
                questInfo = new QuestInfoPoints(pointCalc);
            }

            typeSelecter = CreateQuest.createTypeSelectCase(_typeCalc, rulesDesc.condition, rulesDesc.targetBall, rulesDesc.targetBallStripe);
            typeSelecter.addEventListener<EventRulesTypeChoose>(onEventRulesTypeChoose);

            // questInfo is passed by ref. createFoulCase may set it, and createSuccessCase runs
            // after it, so an assignment there replaces the earlier one.
            currFoulCase = CreateQuest.createFoulCase(
                        _world,
                        this,
                        rulesDesc.condition,
                        rulesDesc.maxFoul,
                        _calcInsideBall,
                        rulesDesc.targetBall,
                        rulesDesc.targetBallStripe,
                        pointCalc,
                        _typeCalc,
                        _ctrl,
                        ref questInfo
                );
            // createFoulCase returns null for conditions it does not handle, so the desc must use
            // one of its conditions.
            currFoulCase.addEventListener<EventRulesFoul>(onFoulOccur);

            currSuccessCase = CreateQuest.createSuccessCase(
                        _world,
                        _calcInsideBall,
                        rulesDesc.condition,
                        rulesDesc.targetBall,
                        rulesDesc.targetBallStripe,
                        pointCalc,
                        ref questInfo,
                        userTablePos
                );

            // AddBallPlacer places a ball when constructed, so a desc naming PLACE_ADD_BALL for
            // both placers puts two balls on the table during setup.
            foulBallPlacer = CreateQuest.createPlacerController(
                        _world,
                        _calcInsideBall,
                        rulesDesc.foulBallPlacer
            );

            normalBallPlacer = CreateQuest.createPlacerController(
                        _world,
                        _calcInsideBall,
                        rulesDesc.normalBallPlacer
            );

            normalStartController = CreateQuest.createStartController(rulesDesc.normalStartType, _ctrl);

            foulStartController = CreateQuest.createStartController(rulesDesc.foulStartType, _ctrl);

            // Ensures questInfo is never null, since later calls and the subscription below use it
            // unconditionally.
            if (questInfo == null)
            {
                questInfo = new QuestInfoNone();
            }
            questInfo.addEventListener<EventQuestInfo>(onEventQuestInfo);
        }


        public override void destroy()
        {
            // Also destroys calcInsideBall and typeCalc, although they were passed in, so callers
            // must not use them afterwards.
            calcInsideBall.destroy();
            if (typeCalc != null)
            {
                typeCalc.destroy();
            }

            world.removeEventListener<EventBallAllStop>(onBallAllStop);

            
            currFoulCase.removeEventListener<EventRulesFoul>(onFoulOccur);
            currFoulCase.destroy();
            currSuccessCase.destroy();

            foulBallPlacer.destroy();
            normalBallPlacer.destroy();

            normalStartController.destroy();
            foulStartController.destroy();

            typeSelecter.removeEventListener<EventRulesTypeChoose>(onEventRulesTypeChoose);
            typeSelecter.destroy();

            questInfo.removeEventListener<EventQuestInfo>(onEventQuestInfo);
            questInfo.destroy();

            if (pointCalc != null)
            {
                pointCalc.destroy();
            }
        }

        public override void replaceCtrl(IController _ctrl)
        {
            // The type selecter and ball placers are not given the new controller.
            currFoulCase.replaceCtrl(_ctrl);
            normalStartController.replaceCtrl(_ctrl);
            foulStartController.replaceCtrl(_ctrl);
        }

        public override void setFoulAfterShoot(bool _b)
        {
            // Read and cleared by the next startMove_rules, so it affects one move only.
            prevFoul = _b;
        }

        public override void startGame_rules()
        {
            normalStartController.startGame();
            questInfo.startGame();
            typeSelecter.startGame();
        }

        public override void startMove_rules()
        {
            // Clears all per-move foul and success state before the cases and the start controller
            // run.
            foulState = 0;
            foulCurrPriority3 = FoulPriority.FOUL_PRIORITY_MIN;
            foulDescId3 = -1;
            foulExtInfo3 = null;
            successState = SuccessState.SUCCESS_STATE_NONE;
            currFoulCase.moveStart();
            if (prevFoul)
            {
                foulStartController.startMove_startController();
            }
            else
            {
                normalStartController.startMove_startController();
            }
            // Cleared after use, so a foul start happens only when setFoulAfterShoot(true)
            // precedes this move.
            prevFoul = false;
            currSuccessCase.moveStart();
        }

        public override void rollBack()
        {
            // Same reset as startMove_rules, but it runs no start controller and leaves prevFoul
            // unchanged.
            foulState = 0;
            successState = SuccessState.SUCCESS_STATE_NONE;
            foulCurrPriority3 = FoulPriority.FOUL_PRIORITY_MIN;
            foulDescId3 = -1;
            foulExtInfo3 = null;
            currFoulCase.moveStart();
            currSuccessCase.moveStart();
        }

        private void onBallAllStop(EventBallAllStop _ev)
        {
            // While inactive, no fouls, placement or success evaluation happen, but a HIT stop
            // still sends EventRulesMovementFinish.
            if (isActive)
            {
                // Closes the foul checks before placement, so foulState can decide which placer
                // runs.
                currFoulCase.moveFinish2();
                // AI-state stops skip ball placement and the quest-info update but still evaluate
                // success and dispatch the event.
                if (_ev.state != PhysState.PHYS_STATE_AI)
                {
                    if (foulState >= 1)
                    {
                        foulBallPlacer.placeFoulBalls();
                    }
                    else
                    {
                        normalBallPlacer.placeFoulBalls();
                    }
                }

                SuccessInfo res = currSuccessCase.moveFinish();
                successState = res.res;
                
                // PointCalculation's scoring runs from this dispatch.
                this.dispatchEvent<EventRulesSuccess>(new EventRulesSuccess(successState, foulState, foulDescId3, res.balls));
                if (_ev.state != PhysState.PHYS_STATE_AI)
                {
                    questInfo.moveFinish();
                }
            }
            if (_ev.state == PhysState.PHYS_STATE_HIT)
            {
                this.dispatchEvent<EventRulesMovementFinish>(new EventRulesMovementFinish());
            }
        }

        private void onFoulOccur(EventRulesFoul _ev)
        {
            if (!isActive)
            {
                return;
            }
            // Equal states are accepted, so a later foul of the same state can still supply a
            // higher-priority description. For example, a state-2 foul with descId -1 raises
            // foulState but keeps the earlier description.
            if (_ev.foulState >= foulState)
            {
                foulState = _ev.foulState;
                if (_ev.descId != -1 && _ev.priority > foulCurrPriority3)
                {
                    foulDescId3 = _ev.descId;
                    foulCurrPriority3 = _ev.priority;
                    foulExtInfo3 = _ev.foulExtInfo;
                }
            }
             // Every foul seen while active is re-dispatched, even a lower-state one. It carries
             // the merged foulState together with that event's own priority, description and ball.
             this.dispatchEvent<EventRulesFoul>(new EventRulesFoul(foulState, _ev.priority, _ev.descId, _ev.foulBall, _ev.foulExtInfo));
        }

        public override void finalizeMove()
        {
            // The type selecter gets whether any foul occurred this move before the counts are
            // read for questInfo.
            typeSelecter.finalizeMoveSelecter(foulState > 0);

            questInfo.finalize(typeSelecter.getSolidCount(), typeSelecter.getStripeCount(), typeSelecter.getWantedCount());
        
            // A loss wins over everything; success is not consulted when foulState is 2.
            if (foulState == 2)
            {
                this.dispatchEvent<EventRulesLoose>(new EventRulesLoose(userSitLeft(), foulDescId3, foulExtInfo3));
            }
            else if (foulState == 1)
            {
                this.dispatchEvent<EventRulesNextPlayer>(new EventRulesNextPlayer(true, userSitLeft()));
            }
            else
            {
                // SUCCESS_STATE_GOOD dispatches no event.
                if (successState == SuccessState.SUCCESS_STATE_GOOD)
                {
                    return;
                }
                if (successState == SuccessState.SUCCESS_STATE_WIN)
                {
                    this.dispatchEvent<EventRulesWin>(new EventRulesWin(userSitLeft()));
                }
                else
                {
                    // Any other success state, including NONE, dispatches next-player with the
                    // foul flag false.
                    this.dispatchEvent<EventRulesNextPlayer>(new EventRulesNextPlayer(false, userSitLeft()));
                }
            }
        }

        public override void endFirstMoveRules()
        {
            currFoulCase.endFirstMoveFoul();
            currSuccessCase.endFirstMoveSuccess();
        }

        public override void setRulesActive(bool _b)
        {
            isActive = _b;
        }

        public override void setBallType(BallType _ballType)
        {
            currSuccessCase.setBallType(_ballType);
            currFoulCase.setBallType(_ballType);
            typeSelecter.setBallType(_ballType);
            normalStartController.setBallType(_ballType);
            foulStartController.setBallType(_ballType);
        }

        private void onEventRulesTypeChoose(EventRulesTypeChoose _e)
        {
            // No group chosen, or the open-table mark: only the side is reported, and no type is set.
            if (_e.ballType == BallType.BALL_NONE || _e.ballType == BallType.BALL_WHITE)
            {
                // True when the chooser is this user and the user sits left, or when the chooser
                // is the other player and the user sits right.
                _e.userSitLeft = userSitLeft() == _e.isMe;
                this.dispatchEvent<EventRulesTypeChoose>(_e);
                return;
            }

            // Only the user's own choice is pushed into the rule pieces; the opponent's choice is
            // only forwarded.
            if (_e.isMe)
            {
                setBallType(_e.ballType);
            }
            _e.userSitLeft = userSitLeft() == _e.isMe;
            this.dispatchEvent<EventRulesTypeChoose>(_e);
        }

        private void onEventQuestInfo(EventQuestInfo _e)
        {
            // Relays quest-info events from whichever IQuestInfo was built.
            this.dispatchEvent<EventQuestInfo>(_e);
        }

        public override void doWin()
        {
            // Dispatches a win directly, without going through finalizeMove.
            this.dispatchEvent<EventRulesWin>(new EventRulesWin(userSitLeft()));
        }
    }
}
