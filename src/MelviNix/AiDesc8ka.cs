/*
 * Maps a location number to an AI descriptor: each call builds a new QuestAiDesc and fills it with
 * a cue id and with force, spin, complexity and angle settings chosen by the location. Locations
 * 1, 2 and 3 each have their own branch. Any other value, including 0 or a negative number, falls
 * through to the last branch, which uses cue id 7 and forceMostPrecise.
 */
using Rules;
namespace MelviNix
{
    //класс, указывающий правила базовых игр с AI для каждой локации
    public class AiDesc8ka
    {
        public AiDesc8ka() { }

        //созданеи дескриптора AI
        public QuestAiDesc getQuestAiDesc(int _location)
        {
            QuestAiDesc res = new QuestAiDesc();
            
            // Example: location 3 gives cue 5, forcePrecise, spinOften, shootComplex(1) and
            // shootDAng(5).
            if (_location == 1)
            {
                //cueId = 2
                res.setCueId(2);
                res.forceAgressive();
                res.spinNormal();
                res.shootComplex(0);
                res.shootDAng(3);
            }
            else if (_location == 2)
            {
                //cueId = 3
                res.setCueId(3);
                res.forcePrecise();
                res.spinNormal();
                res.shootComplex(0);
                res.shootDAng(5);
            }
            else if (_location == 3)
            {
                //cueId = 5
                res.setCueId(5);
                res.forcePrecise();
                res.spinOften();
                res.shootComplex(1);
                res.shootDAng(5);
            }
            else
            {
                //cueId = 7
                res.setCueId(7);
                res.forceMostPrecise();
                res.spinOften();
                res.shootComplex(1);
                res.shootDAng(6);
            }

            // The descriptor is created inside the call, so callers never share one instance.
            return res;
        }
    }
}
