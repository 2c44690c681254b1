/*
 * Shows the player's current achievements as up to three animated lines and pops up a banner
 * whenever one is completed, both driven by framework commands. AchiveMenuScript listens for
 * CmdDisplayAchivements and passes the list to LineAnim. LineAnim compares it with the
 * achievements already on screen, fades out dropped ones, slides the rest up and fades new ones
 * into the freed AchiveLineScript slots. Each AchiveLineScript drives one AchiveLineWnd, whose
 * stage add and remove events come back to it as EventButPressed 0 and 1. AchiveTitleText builds
 * each title from a localized template, and AchiveCompleteScript queues completion banners so
 * AchiveCompleteWnd plays them one after another.
 */
using Achive;
using Bill.Game;
using Bill.Ui;
using Framework;
using Framework.Tweener;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace GuiView
{
    /// <summary>
    /// Builds LineAnim once in its constructor and afterwards only toggles whether the menu window
    /// is attached, as commands arrive.
    /// </summary>
    public class AchiveMenuScript
    {
        private IWndTransform wt;
        private LineAnim lineAnim;

        public AchiveMenuScript()
        {
            wt = WndGame.get().FindWnd("AchiveMenu");
            // The menu is attached only while LineAnim looks up its three AchiveLine children
            // through it, then detached again so it starts hidden.
            wt.hasParent = true;
            this.lineAnim = new LineAnim(wt);
            wt.hasParent = false;
            FW.addCmdListener<CmdDisplayAchivements>(onCmdDisplayAchivements);
            FW.addCmdListener<Achive.CmdAchivementDeactivate>(onCmdAchivementDeactivate);
            // A game-mode end command hides the menu whatever context it was shown in.
            FW.addCmdListener<Bill.Game.CmdGameModeEndNot>(onCloseAchiveMenu);
        }

        //--------------private-----------------

        private void onCmdDisplayAchivements(CmdDisplayAchivements _cmd)
        {
            // In tutorial mode the menu is hidden and the list is not passed on, so LineAnim keeps
            // what it showed before.
            if (_cmd.isTutMode())
            {
                wt.hasParent = false;
                return;
            }
            wt.hasParent = true;
            // setContext places the window for the context, then LineAnim compares the new list
            // with what its lines already show.
            AchiveMenuWnd wnd = wt.window as AchiveMenuWnd;
            wnd.setContext(_cmd.getDisplayAcniveContext());
            lineAnim.setAchives(_cmd.getCurrentAchives());
        }

        private void onCmdAchivementDeactivate(CmdAchivementDeactivate _cmd)
        {
            // The flag is passed through unchanged, so this can also reactivate a line; lines are
            // matched by achievement id.
            lineAnim.deactivateAchivement(_cmd.getId(), _cmd.isActive());
        }

        /// <summary>
        /// Takes object so it fits the CmdGameModeEndNot listener; the command itself is not read.
        /// </summary>
        private void onCloseAchiveMenu(object _cmd)
        {
            wt.hasParent = false;
        }
    }

    /// <summary>
    /// Tappable panel holding the AchiveLine children; its vertical placement depends on the
    /// display context.
    /// </summary>
    public class AchiveMenuWnd : Window, IRemovedFromStage
    {
        /// <summary>
        /// sh is the screen height read at construction; pixel offsets scaled by ratio are divided
        /// by it to get viewport fractions.
        /// </summary>
        private float sh, ratio;
        private DisplayAcniveContext showContext;


        public AchiveMenuWnd(uint _z)
            : base(BehaviourScript.get().achiveMenu, 0, _z)
        {
            this.sh = Screen.height;
            this.ratio = WndSizes.getAchiveRatio();
            addTouchZoneEverywhere().addTouchListener<CmdTouchWndBegins>(onHit);
            positioning();
        }

        private void onHit(CmdTouchWndBegins _cmd)
        {
            // A tap closes the menu at the start of a match and in the MENU_WIN context; in the
            // other context taps are ignored.
            if (showContext == DisplayAcniveContext.MENU_WIN || showContext == DisplayAcniveContext.START_INFO)
            {
                trnsfrm.hasParent = false;
            }
        }

        /// <summary>
        /// Only "AchiveLine" children get a window object; any other child id yields null.
        /// </summary>
        public override IWindow createChild(string _childId, int _i)
        {
            if (_childId == "AchiveLine")
            {
                return new AchiveLineWnd();
            }
            else
                return null;
        }


        public void setContext(DisplayAcniveContext _context)
        {
            this.showContext = _context;
            // With ratio 1 on a 1080-pixel screen, the non-MENU_WIN case gives 40/1080 ≈ 0.037 of
            // the height; MENU_WIN instead puts the menu at the down bar's height plus 10 scaled
            // pixels.
            MyVector2 pos = new MyVector2();
            if (_context == DisplayAcniveContext.MENU_WIN)
            {
                pos.Set(0.5f, (WndSizes.getDownBarHeight() / sh + (10 * ratio) / sh));
            }
            else
            {
                pos.Set(0.5f, 40*ratio/sh);
            }
            this.trnsfrm.localPosition = pos;
        }

        private void positioning()
        {
            // The background sits 88 scaled pixels up; its 9-slice rect is 586 by 160 scaled
            // pixels, centred horizontally by its -293 left edge.
            IGuiTransform backTr = trnsfrm.FindGui("info_back");
            backTr.localPosition = MyVector2.set(0, 88*ratio/Screen.height, CoordSpace.CS_VIEWPORT);
            Rect scaleRect = new Rect(-293 * ratio, -94 * ratio,
               586 * ratio, 160 * ratio);
            Slice9Scale.placeItemBack(backTr, ref scaleRect, ratio, "info");
        }

        public void onRemovedFromStage()
        {
            this.trnsfrm.hasParent = false;
        }
    }

    /// <summary>
    /// Reusable command: init refills the instance returned by get(), or a new one when get() gives
    /// none, so earlier values are overwritten.
    /// </summary>
    public class CmdDisplayAchivements : CmdSingleton<CmdDisplayAchivements>
    {
        private List<AchiveBase> achives;
        private DisplayAcniveContext context;
        private bool tutMode;

        public static CmdDisplayAchivements init(List<AchiveBase> _achives, DisplayAcniveContext _context, bool _tutMode)
        {
            CmdDisplayAchivements cmd = get() as CmdDisplayAchivements ?? new CmdDisplayAchivements();
            // Keeps the caller's list reference itself, not a copy.
            cmd.achives = _achives;
            cmd.context = _context;
            cmd.tutMode = _tutMode;
            return cmd;
        }

        public List<AchiveBase> getCurrentAchives()
        {
            return achives;
        }

        public DisplayAcniveContext getDisplayAcniveContext()
        {
            return this.context;
        }

        public bool isTutMode()
        {
            return tutMode;
        }
    }

    /// <summary>
    /// Drives one of the three achievement lines: its vertical slot, its grey or white colour, and
    /// the fade tweens for dropping out and coming in.
    /// </summary>
    public class AchiveLineScript
    {
        private IWndTransform tLine;
        private AchiveLineWnd lineWnd;
        /// <summary>
        /// posInt is the line's slot (slot 0 gets the largest y offset); posDelta is how many slots
        /// it moves up on the next applyPosChanges; count is how many lines are occupied, used to
        /// centre the block.
        /// </summary>
        private int posInt;
        private int posDelta;
        private int count = 3;
        private string title;
        private float ratio;
        private bool isActive = true;
        /// <summary>
        /// Stored by fadeLine and called once its fade-out finishes.
        /// </summary>
        private System.Func<int> callBackFunc;

        public AchiveLineScript(IWndTransform _wt, int i)
        {
            this.ratio = WndSizes.getAchiveRatio();
            tLine = _wt.FindWnd("AchiveLine", i);
            tLine.hasParent = true;
            lineWnd = tLine.window as AchiveLineWnd;
            tLine.addEventListener<EventButPressed>(onAddedRemoved);
        }

        //------private------

        private void onAddedRemoved(EventButPressed _e)
        {
            // EventButPressed 0 means the line window was added to the stage, so its position is
            // restored; 1 means it was removed, so running move and fade tweens are cancelled.
            if (_e.butId == 0)
            {
                updatePos(posInt);
            }
            else if (_e.butId == 1)
            {
                Tweener.removeTween(onMove);
                Tweener.removeTween(onFade);
            }
        }


        public void setText5(int titleId, int _prgMax, int _last, int _rulesParams1)
        {
            lineWnd.setText5(titleId, _prgMax, _last, _rulesParams1);
        }

        public void setPosInt(int _pos)
        {
            posInt = _pos;
        }

        public int getPos()
        {
            return posInt;
        }

        public void moveUp()
        {
            // Accumulates: each dropped line in a lower slot adds one more slot to move.
            posDelta++;
        }

        public void moveUpNew(int _d)
        {
            // Sets the shift outright instead of adding to it; used for new lines entering from
            // below the visible slots.
            this.posDelta = _d;
        }

        public void setLinesCount(int _count)
        {
            count = _count;
        }

        public void applyPosChanges()
        {
            // Snaps to the current slot, tweens to the target over 0.5 s and commits the target at
            // once, so getPos already reports it while the tween runs. Example: posInt 2 and
            // posDelta 1 tween from 2 to 1 and leave posInt 1, posDelta 0.
            updatePos(posInt);
            Tweener.addTween(new TweenParams(posInt, posInt - posDelta, 0.5f,
                    Transition.Type.LINEAR, onMove));
            posInt -= posDelta;
            posDelta = 0;
        }

        private void onMove(float _posVal, object _notused = null)
        {
            updatePos(_posVal);
        }

        private void updatePos(float _posVal)
        {
            MyVector2 pos = new MyVector2();
            float width = Screen.width;
            float height = Screen.height;
            pos.x = -250f / width * ratio;
            if (count == 3)
            {
                pos.y = (20 + 40 * (2 - _posVal)) / height * ratio;
            }
            else if (count == 2)
            {
                pos.y = (20 + 40 * (2 - _posVal - 0.5f)) / height * ratio;
            }
            else
            {
                pos.y = (20 + 40 * (2 - _posVal - 1f)) / height * ratio;
            }
            this.tLine.localPosition = pos;
        }


        public void setActive(bool _active)
        {
            this.isActive = _active;
            Color col;
            if (!_active)
            {
                // Inactive lines are drawn grey at full opacity; since the alpha is 1 either way,
                // this also makes a transparent line visible again.
                col = new Color(0.3f, 0.3f, 0.3f, 1f);
            }
            else
            {
                col = new Color(1f, 1f, 1f, 1f);
            }
            lineWnd.setColor(col, col);
        }


        public void fadeLine(System.Func<int> _callBackFunc)
        {
            this.callBackFunc = _callBackFunc;
            // The full star is shown while the line fades from opaque to transparent over 0.5 s;
            // onFadeComplete then calls the stored callback.
            this.lineWnd.setStarFull(true);
            Tweener.addTween(new TweenParams(1f, 0f, 0.5f, 
                Transition.Type.LINEAR, onFade, 
                null, onFadeComplete, null));
        }

        private void onFade(float _val, object _notused = null)
        {
            // Stars fade in white, while the title keeps its grey when the line is inactive.
            Color col = new Color(1f, 1f, 1f, _val);
            Color col2 = new Color(0.3f, 0.3f, 0.3f, _val);
            this.lineWnd.setColor(col, isActive?col:col2);
        }

        private void onFadeComplete(object _notused = null)
        {
            // The callback's return value is ignored.
            callBackFunc();
        }
        /// <summary>
        /// Форсированный конец анимации? вызывается из установки значения новой линии
        /// </summary>
        public void endFade()
        {
            // Only the fade tween is removed; a move tween started by applyPosChanges keeps
            // running.
            Tweener.removeTween(onFade);
        }


        public void hideLine()
        {
            // Makes the line transparent at once, without a tween.
            onFade(0, null);
        }

        public void showLine()
        {
            // Stops any fade still running so two fades do not drive the colour together, shows
            // the empty star and fades in over 0.5 s.
            Tweener.removeTween(onFade);
            lineWnd.setStarFull(false);
            Tweener.addTween(new TweenParams(0f, 1f, 0.5f,
                Transition.Type.LINEAR, onFade));
        }
    }

    /// <summary>
    /// Single achievement line: a title and two star textures placed at the same spot, one for
    /// completed and one for uncompleted.
    /// </summary>
    public class AchiveLineWnd : Window, IAddedToStage, IRemovedFromStage
    {
        private IGuiText tfTitle;
        private IGuiTexture starEmptyTexture;
        private IGuiTexture starFullTexture;
        private float ratio;

        public AchiveLineWnd()
            : base (BehaviourScript.get().achiveLine, 0, 0)
        {
            ratio = WndSizes.getAchiveRatio();
            positioning();
        }

        public void onAddedToStage()
        {
            trnsfrm.dispatchEvent(new EventButPressed(0));
        }

        public void onRemovedFromStage()
        {
            trnsfrm.dispatchEvent(new EventButPressed(1));
        }


        public void setStarFull(bool _b)
        {
            // Both stars are assigned together in positioning, so checking one stands for the
            // pair.
            if (starEmptyTexture != null)
            {
                starEmptyTexture.enabled = !_b;
                starFullTexture.enabled = _b;
            }
        }

        public void setColor(Color _col, Color _col2)
        {
            // _col2 colours the title and _col both stars.
            if (tfTitle != null)
            {
                tfTitle.material.color = _col2;
                starFullTexture.color = _col;
                starEmptyTexture.color = _col;
            }
        }

        public void setText5(int titleId, int _prgMax, int _last, int _rulesParams1)
        {

            // _last is the remaining progress; zero or less counts as completed and shows the full
            // star.
            if (_last <= 0)
            {
                if (starEmptyTexture != null)
                {
                    starEmptyTexture.enabled = false;
                    starFullTexture.enabled = true;
                }
            }
            else
            {
                if (starEmptyTexture != null)
                {
                    starEmptyTexture.enabled = true;
                    starFullTexture.enabled = false;
                }
            }
            string newStr = AchiveTitleText.getAchiveTitleById(titleId.ToString(), _prgMax, _last, _rulesParams1);
            if (tfTitle != null)
            {
                tfTitle.text = newStr;
            }
        }

        private void positioning()
        {
            float width = Screen.width;
            float height = Screen.height;

            IGuiTransform titleField = trnsfrm.FindGui("achive_title");
            titleField.localPosition = MyVector2.set(30 * ratio / width, -10 * ratio / width, CoordSpace.CS_VIEWPORT);
            this.tfTitle = titleField.guiText;
            tfTitle.fontSize = (int)(24 * ratio);
            this.starEmptyTexture = trnsfrm.FindGui("star_empty").guiTexture;
            Shared.UsefulFunc.scaleRect(starEmptyTexture, ratio);
            // Both stars start hidden until setText5 or setStarFull picks one.
            starEmptyTexture.enabled = false;
            starEmptyTexture.trnsfrm.localPosition = MyVector2.set(10 * ratio / width, 13.5f * ratio / height, CoordSpace.CS_VIEWPORT);
            this.starFullTexture = trnsfrm.FindGui("star_full").guiTexture;
            Shared.UsefulFunc.scaleRect(starFullTexture, ratio);
            starFullTexture.enabled =  false;
            starFullTexture.trnsfrm.localPosition = MyVector2.set(10 * ratio / width, 13.5f * ratio/height, CoordSpace.CS_VIEWPORT);
        }
    }




    /// <summary>
    /// Builds localized achievement titles from text templates loaded from a JSON resource.
    /// </summary>
    public class AchiveTitleText
    {
        /// <summary>
        /// Filled when the class is first used; init also assigns the field itself.
        /// </summary>
        private static MiniJSON.JsonHash achiveDesc = init();

        public static MiniJSON.JsonHash init()
        {
            TextAsset temp = Resources.Load("txt/TextDesc/Quest/AchiveDesc") as TextAsset;
            Hashtable res = (Hashtable)MiniJSON.JSON.JsonDecode(temp.text);
            // The decoded root is keyed by language, and only the current language's table is
            // kept.
            achiveDesc = (MiniJSON.JsonHash)res[Localize.getLang()];
            return achiveDesc;
        }

        /// <summary>
        /// Placeholders: %4 becomes the name of the CUES property with id _rulesParams1, %3 that
        /// number, %1 _prgMax and %2 a progress phrase. A group "#a#b#c#" collapses to one word
        /// picked by Shared.NumForm.getNumFormN of the number: form 1 gives a, form 3 gives b,
        /// anything else c.
        /// </summary>
        public static string getAchiveTitleById(string _achiveTitleId, int _prgMax, int _last, int _rulesParams1)
        {
            string str = achiveDesc.getValue<string>(_achiveTitleId);
            if (str.Contains("%4"))
            {
                str = str.Replace("%4", GameProps.getByID(GamePropertyType.CUES, _rulesParams1).getName());
            }
            // The %3 group is handled first, so when %3 is present the first # group belongs to
            // _rulesParams1 and the next one to _prgMax.
            if (str.Contains("%3"))
            {
                str = str.Replace("%3", _rulesParams1.ToString());
                int hashIndex0 = str.IndexOf('#', 0);
                if (hashIndex0 != -1)
                {
                    int hashIndex1 = str.IndexOf('#', hashIndex0 + 1);
                    int hashIndex2 = str.IndexOf('#', hashIndex1 + 1);
                    int hashIndex3 = str.IndexOf('#', hashIndex2 + 1);
                    int numForm = Shared.NumForm.getNumFormN(_rulesParams1);
                    string pastStr = string.Empty;
                    if (numForm == 1)
                    {
                        pastStr = str.Substring(hashIndex0 + 1, hashIndex1 - hashIndex0 - 1);
                    }
                    else if (numForm == 3)
                    {
                        pastStr = str.Substring(hashIndex1 + 1, hashIndex2 - hashIndex1 - 1);
                    }
                    else
                    {
                        pastStr = str.Substring(hashIndex2 + 1, hashIndex3 - hashIndex2 - 1);
                    }
                    // Removes the whole group, both outer # included, and inserts the chosen word
                    // at its start. Example: in "x #a#b#c# y" the marks are at 2, 4, 6 and 8; form
                    // 3 takes "b" and the text becomes "x b y".
                    str = str.Remove(hashIndex0, hashIndex3 - hashIndex0 + 1);
                    str = str.Insert(hashIndex0, pastStr);
                }
            }
            str = str.Replace("%1", _prgMax.ToString());
            // Searches again from the start, since a %3 group, if present, has already been
            // collapsed.
            int hashIndex01 = str.IndexOf('#', 0);
            if (hashIndex01 != -1)
            {
                int hashIndex1 = str.IndexOf('#', hashIndex01+1);
                int hashIndex2 = str.IndexOf('#', hashIndex1+1);
                int hashIndex3 = str.IndexOf('#', hashIndex2+1);
                int numForm = Shared.NumForm.getNumFormN(_prgMax);
                string pastStr = string.Empty;
                if (numForm == 1)
                {
                    pastStr = str.Substring(hashIndex01+1, hashIndex1 - hashIndex01 - 1);
                }
                else if (numForm == 3)
                {
                    pastStr = str.Substring(hashIndex1+1, hashIndex2 - hashIndex1 - 1);
                }
                else
                {
                    pastStr = str.Substring(hashIndex2+1, hashIndex3 - hashIndex2 - 1);
                }
                str = str.Remove(hashIndex01, hashIndex3-hashIndex01+1);
                str = str.Insert(hashIndex01, pastStr);
            }
            
            // Remaining progress of zero or less uses the "f2" text as is; otherwise "f1" with
            // every "%" replaced by the remaining count.
            string dynPart = _last <= 0 ?
                achiveDesc.getValue<string>("f2") :
                achiveDesc.getValue<string>("f1").Replace("%", _last.ToString());
            str = str.Replace("%2", dynPart);
            return str;
        }

    }


    /// <summary>
    /// Анимация ачивментов
    /// </summary>
    public class LineAnim
    {
        /// <summary>
        /// Maps each achievement on screen to the AchiveLineScript showing it; a line not present
        /// as a value is free.
        /// </summary>
        private System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        /// <summary>
        /// Exactly three lines exist, starting in slots 0, 1 and 2.
        /// </summary>
        private AchiveLineScript[] lines = new AchiveLineScript[3];
        /// <summary>
        /// completeArr holds achievements shown before but missing from the latest list, newArr
        /// those in the list that no line shows yet; setAchives rebuilds both and onFadeComplete
        /// reads them later.
        /// </summary>
        private List<AchiveBase> completeArr = new List<AchiveBase>();
        private List<AchiveBase> newArr = new List<AchiveBase>();

        public LineAnim(IWndTransform _wt)
        {
            lines[0] = new AchiveLineScript(_wt, 0);
            lines[1] = new AchiveLineScript(_wt, 1);
            lines[2] = new AchiveLineScript(_wt, 2);
            lines[0].setPosInt(0);
            lines[1].setPosInt(1);
            lines[2].setPosInt(2);
        }

        public void deactivateAchivement(int _achId, bool _active)
        {
            // Every line whose achievement id matches is updated.
            foreach (DictionaryEntry _entry in this.hashtable)
            {
                AchiveBase _ach = _entry.Key as AchiveBase;
                if (_ach.getId() == _achId)
                {
                    AchiveLineScript line = _entry.Value as AchiveLineScript;
                    line.setActive(_active);
                }
            }
        }

        public void setAchives(List<AchiveBase> _achives)
        {
            completeArr.Clear();
            //все старые проверяет - выпавшие - на заэкранную анимацию
            foreach (DictionaryEntry _entry in this.hashtable)
            {
                AchiveBase _ach = _entry.Key as AchiveBase;
                if (!_achives.Contains(_ach))
                {//выпал
                    completeArr.Add(_ach);
                }
            }
            //находим новые
            newArr.Clear();
            foreach (AchiveBase _ach in _achives)
            {
                if (!hashtable.Contains(_ach))
                {
                    newArr.Add(_ach);
                }
            }

            for (int i = 0; i < 3; i++)
            {
                // All lines turn transparent; kept lines come back at once because setActive
                // writes an opaque colour, and dropped lines restart from opaque in fadeLine.
                lines[i].hideLine();
            }

            foreach (AchiveBase _ach in _achives)
            {               
                if (hashtable.Contains(_ach))
                {//остался
                    AchiveLineScript line = hashtable[_ach] as AchiveLineScript;
                    line.setText5(_ach.getDesc().titleId, _ach.getDesc().prgMax, _ach.getDesc().prgMax - _ach.getProgress(), _ach.getDesc().rulesParam1);
                    line.setActive(_ach.isActive());
                }
            }
            // With nothing to fade out, new lines are placed at once rather than from a fade
            // callback. With neither dropped nor new achievements, only the kept lines' text and
            // colour change.
            if (completeArr.Count == 0 && newArr.Count != 0)
            {
                onFadeComplete();
            }
            foreach (AchiveBase _ach in completeArr)
            {//какие то выпали - их в заэкранку - анимация эта на 0.5сек - после колбека если новые есть - показ новых

                AchiveLineScript line = hashtable[_ach] as AchiveLineScript;
                // onFadeComplete runs when this line's 0.5 s fade ends.
                line.fadeLine(onFadeComplete);
                foreach(AchiveLineScript _line in lines)
                {
                    if (_line == line)
                        continue;
                    // Lines in a higher slot than a dropped one move up one slot for each dropped
                    // line above them.
                    if (_line.getPos() > line.getPos())
                    {
                        _line.moveUp();
                    }
                }
            }
        }

        /// <summary>
        /// Gives free lines to new achievements and slides every line to its final slot. Example:
        /// three lines shown, slot 0 dropped, one new: the dropped line is the only free one, the
        /// new achievement starts in slot 3 - 1 + 0 + 1 = 3 and moves up 1 into slot 2, while the
        /// others move from 1 and 2 to 0 and 1.
        /// </summary>
        private int onFadeComplete()
        {
            List<AchiveLineScript> freeLines = new List<AchiveLineScript>();
            for (int i = 0; i < 3; i++)
            {
                lines[i].endFade();
                // Lines with no achievement go first in freeLines, then the lines freed by dropped
                // achievements.
                if (!hashtable.ContainsValue(lines[i]))//если линия свободна
                {
                    freeLines.Add(lines[i]);
                }
            }
            for (int i = 0; i < completeArr.Count; i++)
            {
                AchiveBase _ach = completeArr[i];
                AchiveLineScript lineFree = hashtable[_ach] as AchiveLineScript;
                freeLines.Add(lineFree);
                hashtable.Remove(_ach);
            }
            
            
            for (int i = 0; i < newArr.Count;i++)
            {
                AchiveBase _ach = newArr[i];
                AchiveLineScript lineNew = freeLines[i];
                lineNew.setText5(_ach.getDesc().titleId, _ach.getDesc().prgMax, _ach.getDesc().prgMax - _ach.getProgress(), _ach.getDesc().rulesParam1);
                lineNew.setActive(_ach.isActive());
                // New lines start completeArr.Count slots below their target 3 - freeLines.Count +
                // i and rise with the kept lines. From an empty start with two new achievements,
                // all three lines are free and the two land in slots 0 and 1 without moving.
                lineNew.setPosInt(3 - freeLines.Count + i + completeArr.Count);
                lineNew.moveUpNew(completeArr.Count);
                lineNew.showLine();
                hashtable[_ach] = lineNew;
            }

            for (int i = 0; i < 3; i++)
            {
                // The occupied count is 3 minus the lines left free; every line, occupied or not,
                // applies its pending move.
                lines[i].setLinesCount(3 - (freeLines.Count - newArr.Count));
                lines[i].applyPosChanges();
            }
            // The return value only satisfies the Func<int> callback type.
            return 1;
        }
    }

	/// <summary>
	/// Плашка - ачивмент получен, всплывающая над серединой экрана
	/// </summary>
    public class AchiveCompleteScript
    {
        /// <summary>
        /// mt is the popup's transform; menu is set on the first completion command.
        /// </summary>
        private IWndTransform mt;
        private AchiveCompleteWnd menu;

        public AchiveCompleteScript()
        {
            mt = WndGame.get().FindWnd("AchiveCompleteMenu");
            menu = null;
            FW.addCmdListener<CmdAchivementComplete>(onCmdAchivementComplete);
            FW.addCmdListener<CmdDisplayAchivements>(onCmdDisplayAchivements);
        }

        private void onCmdAchivementComplete(CmdAchivementComplete _cmd)
        {
            mt.hasParent = true;
            menu = mt.window as AchiveCompleteWnd;
            // The finish listener is added on each completion command and removed once the queue
            // is empty or the popup is closed.
            menu.trnsfrm.addEventListener<EventMenuAchiveComplete>(onFinishAnim);
            // A completion shows at once when no popup is playing; otherwise its title id,
            // progress maximum and rules parameter are queued as a three-int list.
            if (!menu.isAnim())
            {
                showMenu2(_cmd.getTitleId(), _cmd.getPrgMax(), _cmd.getRulesParam1());
            }
            else
            {
                List<int> temp = new List<int>();
                temp.Add(_cmd.getTitleId());
                temp.Add(_cmd.getPrgMax());
                temp.Add(_cmd.getRulesParam1());
                titleIds.Add(temp);
            }

        }

        /// <summary>
        /// Showing the achievement list hides the popup and drops queued popups.
        /// </summary>
        private void onCmdDisplayAchivements(CmdDisplayAchivements _cmd)
        {
            mt.hasParent = false;
            titleIds.Clear();
        }

        private List<List<int>> titleIds = new List<List<int>>();


        private void onFinishAnim(EventMenuAchiveComplete _e)
        {
            // close is true when the popup left the stage; pending popups are then discarded.
            if (_e.close)
            {
                menu.trnsfrm.removeEventListener<EventMenuAchiveComplete>(onFinishAnim);
                titleIds.Clear();
                return;
            }
            if (titleIds.Count != 0)
            {
                // Shows the oldest queued popup first.
                showMenu2(titleIds[0][0], titleIds[0][1], titleIds[0][2]);
                titleIds.RemoveAt(0);
            }
            else
            {
                menu.trnsfrm.removeEventListener<EventMenuAchiveComplete>(onFinishAnim);
                mt.hasParent = false;
            }
            
        }

        private void showMenu2(int _titleId, int _prgMax, int _rulesParam1)
        {
            // Passing 0 as the remaining progress makes %2 use the completed text.
            string str = AchiveTitleText.getAchiveTitleById(_titleId.ToString(), _prgMax, 0, _rulesParam1);
            menu.show(str);
        }
    }

    /// <summary>
    /// Враппер
    /// </summary>
    public class AchiveCompleteWnd : Window, IRemovedFromStage
    {
        private float ratio;
        private IGuiTransform menuBack;
        private IGuiTransform titleTr;
        private IGuiTransform starFull;

        /// <summary>
        /// True from show until the fade-out ends or the window is removed; AchiveCompleteScript
        /// queues new popups while it is set.
        /// </summary>
        private bool bAnim = false;

        public AchiveCompleteWnd(uint _z)
            : base(BehaviourScript.get().achiveMenuComplete, 0, _z)
        {
            this.ratio = WndSizes.getAchiveRatio();
            positioning();
        }

        public void onRemovedFromStage()
        {
            // Cancels the running fade and reports close=true so the script clears its queue.
            Tweener.removeTween(onUpdate);
            bAnim = false;
            trnsfrm.hasParent = false;
            trnsfrm.dispatchEvent<EventMenuAchiveComplete>(new EventMenuAchiveComplete(true));
        }

        public bool isAnim()
        {
            return bAnim; 
        }

        public void show(string _title)
        {
            bAnim = true;
            titleTr.guiText.text = _title;
            // Fades in over 0.5 s, holds 2 s, fades out over 0.5 s, then onComplete2 clears bAnim
            // and asks for the next popup: about 3 s per popup.
            Tweener.addTween(new TweenParams(0, 1, 0.5f, Transition.Type.LINEAR, onUpdate, 
                null, onComplete1));
        }

        private void onUpdate(float _val, object _p = null)
        {
            Color alpha = new Color(1f, 1f, 1f, _val);
            // One alpha drives background, star and title together.
            Slice9Scale.setColorBack(menuBack, alpha, "info");
            starFull.guiTexture.color = alpha;
            titleTr.guiText.material.color = alpha;
        }

        private void onComplete1(object _p = null)
        {
            Tweener.addTween(new TweenParams(1, 0, 0.5f, Transition.Type.LINEAR, onUpdate, 
                null, onComplete2).
                setDelay(2f));
        }

        private void onComplete2(object _p = null)
        {
            bAnim = false;
            trnsfrm.dispatchEvent<EventMenuAchiveComplete>(new EventMenuAchiveComplete(false));
        }


        private void positioning()
        {
            float width = Screen.width;
            float height = Screen.height;
            menuBack = trnsfrm.FindGui("info_back");
            Rect scaleRect = new Rect(-291 * ratio, 0 * ratio,
                582 * ratio, 69 * ratio);
            Slice9Scale.placeItemBack(menuBack, ref scaleRect, ratio, "info");
            // The popup is anchored at horizontal centre, 40 scaled pixels up in viewport space.
            trnsfrm.localPosition = MyVector2.set(0.5f, 40*ratio/height, CoordSpace.CS_VIEWPORT);
            titleTr = trnsfrm.FindGui("achive_title");
            titleTr.localPosition = MyVector2.set(-220 * ratio / width, 60 * ratio / width, CoordSpace.CS_VIEWPORT);
            IGuiText titleText = titleTr.guiText;
            titleText.fontSize = (int)(24*ratio);
            titleText.text = string.Empty;
            starFull = trnsfrm.FindGui("star_full");
            IGuiTexture starFullTexture = trnsfrm.FindGui("star_full").guiTexture;
            Shared.UsefulFunc.scaleRect(starFullTexture, ratio);
            starFull.localPosition = MyVector2.set(-255 * ratio / width, 50 * ratio / width, CoordSpace.CS_VIEWPORT);
        }
    }

    /// <summary>
    /// Событие об удалении меню и закрытия анимации
    /// </summary>
    public class EventMenuAchiveComplete
    {
        /// <summary>
        /// true when the popup left the stage, false when one popup finished normally.
        /// </summary>
        public bool close;

        public EventMenuAchiveComplete(bool _close)
        {
            close = _close;
        }
    }

    /// <summary>
    /// Carries no data; dispatched on the down bar's transform by its exit and restart handlers.
    /// </summary>
    public class EventDownMenu
    {
        public EventDownMenu()
        {
        }
    }

    /// <summary>
    /// Down bar whose three text fields get localized labels and whose button handlers override
    /// MenuDownBar.
    /// </summary>
    public class LooseDownBar : MenuDownBar
    {
        public LooseDownBar(uint _z)
            : base(BehaviourScript.get().prefabLooseDownbar, _z)
        {
            
            IGuiTransform skip = trnsfrm.FindGui("tf1");
            skip.guiText.text = GameLocalize.GetText("Skip");
            IGuiTransform shop = trnsfrm.FindGui("tf2");
            shop.guiText.text = GameLocalize.GetText("Shop");
            IGuiTransform restart = trnsfrm.FindGui("tf3");
            restart.guiText.text = GameLocalize.GetText("Restart");
        }

        protected override void onBtnExit(CmdTouchWndBegins _tch)
        {
            // EventDownMenu listeners are notified before the SkipMenu window is attached.
            trnsfrm.dispatchEvent(new EventDownMenu());
            IWndTransform window = WndGame.get();
            IWndTransform skipTrns = window.FindWnd("SkipMenu");
            skipTrns.hasParent = true;
        }

        protected override void onBtnSkip(CmdTouchWndBegins _tch)
        {
            // Opens the property shop with GamePropertyType.NONE and id -1.
            FW.dispatchCmd(CmdShopOfPropsOpen.init(GamePropertyType.NONE, -1));
        }

        protected override void onBtnRestart(CmdTouchWndBegins _tch)
        {
            // Only notifies EventDownMenu listeners.
            trnsfrm.dispatchEvent(new EventDownMenu());
        }

    }

}
