/*
 * Builds the bar-unlocked popup from a prefab, laid out for the current screen by a ratio against
 * a 1024x768 base. setBar fills in the title, the description with the bar number and the bar's
 * icon, then starts a tween that fades in and shrinks the "defeat" image. The constructor must run
 * positioning first, because positioning finds that image and records its base size. A touch on
 * the accept button or anywhere else hides the window and dispatches EventButPressed on its
 * transform.
 */
using System;
using Framework;
using UnityEngine;
using Bill.Game;
using Bill.Ui;
using Framework.Tweener;
using Shared;

namespace GuiView {
  public class BarUnlockedWnd : Window{
    private float ratio;
    /// <summary>
    /// White with zero alpha. Its alpha is reset by setBar and rewritten on each tween step.
    /// </summary>
    private Color col = new Color (1, 1, 1, 0);
    private IGuiTransform defeat;
    private float size0X;
    private float size0Y;
    
    public BarUnlockedWnd(uint _z) : base (BehaviourScript.@get().prefabMenuBar, 0, _z) {
      trnsfrm.localPosition = MyVector2.set(0.5f, 0.5f);
      positioning ();
      (addTouchZoneGuiTexture (trnsfrm.FindGui ("but_accept").guiTexture) as ITouchDispatcher).addTouchListener<CmdTouchWndBegins> (onBtnAccept);
      (addTouchZoneEverywhere () as ITouchDispatcher).addTouchListener<CmdTouchWndBegins> (onBtnAccept);
    }
    
    private void closeMenu() {
      // Detaching from the parent hides the window; BarUnlockedDesc shows it by setting hasParent
      // to true.
      trnsfrm.hasParent = false;
    }
    
    private void onBtnAccept (CmdTouchWndBegins _cmd) {
      closeMenu ();
      (trnsfrm as IEventDispatcher).dispatchEvent (new EventButPressed (1));
    }
    
    public void setBar (int _barId) {
      IGuiTransform tmpIgt;
      tmpIgt = trnsfrm.FindGui ("tfAccept");
      tmpIgt.guiText.text = "OK";
     
      tmpIgt = trnsfrm.FindGui ("tfTitle");
      tmpIgt.guiText.text = UnlockedDesc.GetText ("barCompleteTitle");

      tmpIgt = trnsfrm.FindGui ("tfText");
      string bar = UnlockedDesc.GetText ("barCompleteDesc");
      // Every '%' in the localized text becomes the one-based bar number, so bar id 2 reads as 3.
      bar = bar.Replace("%", (_barId+1).ToString ());
      tmpIgt.guiText.text = bar;      
      
      tmpIgt = trnsfrm.FindGui ("modeIcon");
      // percs is indexed by the zero-based bar id.
      tmpIgt.guiTexture.texture = BehaviourScript.@get().percs[_barId];
      MyVector2 s = tmpIgt.guiTexture.sizes;
      // The width keeps the texture's aspect at the current height and is then given a negative
      // sign. For example, a 200x290 texture at height 290 gives -200.
      float sizeX = -(float)tmpIgt.guiTexture.texture.width / tmpIgt.guiTexture.texture.height * s.y;
      s.x = sizeX;
      tmpIgt.guiTexture.sizes = s;
      
      var ml = tmpIgt.localPosition;
      // Moves the icon to -255 base pixels, converted to a fraction of screen width by ratio /
      // Screen.width.
      ml.x = -255 * ratio / Screen.width;
      tmpIgt.localPosition = ml;
      
      col.a = 0;
      defeat.guiTexture.color = col;
      // After a 0.5 s delay, onUpdate receives values rising from 0 to 1 over 0.8 s.
      Tweener.addTween (new TweenParams (0, 1, 0.8f, Transition.Type.EASE_IN_SINE, onUpdate).setDelay (0.5f));
    }
    
    private void positioning() {
      // Uniform scale that fits a 1024x768 layout inside the screen. For example, 2048x1152 gives
      // min(2, 1.5) = 1.5.
      ratio = Math.Min(Screen.width / 1024f, Screen.height / 768f);
      IGuiTransform bu;
      // Multiplying base pixels by xxx or yyy gives a fraction of screen width or height.
      float xxx = ratio / Screen.width;
      float yyy = ratio / Screen.height;
      
      bu = trnsfrm.FindGui ("menu_back");  
      Rect r = new Rect (-400, -200, 800, 400); //это прямоугольник заднего фона меню
      UsefulFunc.scaleRect2 (ref r, ratio); // масштабирую заднийфон под размер экрана
      Slice7Scale.placeItemBack (bu, ref r, "menu"); // помещаю задний фон меню
      
      bu = trnsfrm.FindGui ("info_back");
      r = new Rect (-105, 0, 210, 310); // подложка под text
      UsefulFunc.scaleRect2 (ref r, ratio);
      Slice9Scale.placeItemBack (bu, ref r, ratio, "info"); //помещаю подложку под text
      bu.localPosition = MyVector2.set (-255 * xxx, -150 * yyy);
      
      bu = trnsfrm.FindGui ("modeIcon");
      bu.guiTexture.sizes = MyVector2.set (200 * ratio, 290 * ratio, CoordSpace.CS_SCREEN);
      bu.localPosition = MyVector2.set (-255 * ratio, -145 * ratio  + 290 * ratio / 2, CoordSpace.CS_SCREEN);
      
      // Equals 172.5; the button, its label and the two text rows are offset from it.
      float sss = 310 - 137.5f;
      bu = trnsfrm.FindGui ("but_accept");
      UsefulFunc.scaleRect (bu.guiTexture, ratio);
      bu.localPosition = MyVector2.set (150 * xxx , (-sss + 52)  * yyy); 
      bu = trnsfrm.FindGui ("tfAccept");
      bu.guiText.fontSize = (int)(40 * ratio);
      bu.localPosition = MyVector2.set (150 * xxx , (-sss + 44)  * yyy);
      bu.guiText.material.color = new Color (0, 0, 0);
      
      bu = trnsfrm.FindGui ("tfTitle");
      bu.localPosition = MyVector2.set (-115 * xxx , (sss - 20) * yyy);
      bu.guiText.fontSize = (int)(ratio*60);
      
      bu = trnsfrm.FindGui ("tfText");
      bu.localPosition = MyVector2.set (-115 * xxx , (sss - 107) * yyy);
      bu.guiText.fontSize = (int)(ratio * 35);
      bu.guiText.material.color = new Color (0.9f, 0.9f, 0.9f);  

      
      defeat = trnsfrm.FindGui ("defeat");
      UsefulFunc.scaleRect (defeat.guiTexture, ratio);
      size0X = defeat.guiTexture.sizes.x; // запоминаем начальную ширину для дальнейшего увеличения/уменьшения
      size0Y = defeat.guiTexture.sizes.y;
      defeat.localPosition = MyVector2.set (-255*xxx, -5*yyy);
      defeat.angleDeg = -30;
    }
    
    private void onUpdate(float _val, object _params = null) {
      // The scale runs from 6 times the base size at _val 0 down to 1 at _val 1, so _val 0.5 gives
      // 3.5. Alpha rises with _val, so the image fades in while it shrinks.
      float val = 6 - _val * 5;
      defeat.guiTexture.sizes = MyVector2.set (size0X * val, size0Y * val, CoordSpace.CS_SCREEN);
      col.a = _val;
      defeat.guiTexture.color = col;
    }
  }
}
