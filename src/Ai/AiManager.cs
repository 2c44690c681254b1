/*
 * Builds the shot AI from the physics world, the rules and the AI controller, and builds the spin
 * AI from that controller's spin controller; destroy tears both down. The two event classes only
 * carry data, and the spin start event holds the spin-use array and a radius.
 */
namespace Ai
{
    public class AiManager
    {
        private ShootAi gameAI;
		private SpinAi spinAI;

        public AiManager(Phys.PhysWorld _world, Rules.IGameRules _rules, Interaction.AiController _aiCtrl)
        {
            gameAI = new ShootAi(_world, _rules, _aiCtrl);
            spinAI = new SpinAi(_aiCtrl.getSpinController());
        }

        public void destroy()
        {
            gameAI.destroy();
            spinAI.destroy();
        }
    }

    public class EventAiComplexExeed
    {
        public EventAiComplexExeed() { }
    }

    public class EventAiSpinStart
    {
        public float radius;
        public int[] spinUse;

        public EventAiSpinStart(int[] _spinUse, float _spinRadius)
        {
            spinUse = _spinUse;
            radius = _spinRadius;
        }
    }
}
