/*
 * Builds the AI settings record for a quest from a location index and a complexity level.
 * getQuestAiDesc creates a QuestAiDesc and chains its setters: the cue id, the normal force and
 * spin presets, a complex value picked by location and complexity, and an angle value that shrinks
 * as both inputs grow. Every setter returns the same object, and later calls overwrite earlier
 * ones.
 */
using UnityEngine;
using Bill.Game;
using Bill;

namespace MelviNix {
    public class AiDescVs {
        public AiDescVs() {
        }
        /// <summary>
        /// The complex table here only passes 0 or 1 to shootComplex, so complex always ends up as
        /// 30 or 40. Example: location 1 with complexity 2 gives cue id 2, complex 40 and a
        /// shootDAng level of 5.
        /// </summary>
        public QuestAiDesc getQuestAiDesc(int _location, int _complex) {
            QuestAiDesc _qaid = new QuestAiDesc();
            _qaid.setCueId(_location + 1);
            _qaid.forceNormal();
            _qaid.spinNormal();
            // Locations 1 and 2 share one mapping and only step up at complexity 2 or above. Any
            // other location, including 0 or a negative value, steps up at complexity 1.
            if (_location == 1) {
                if (_complex == 0) {
                    _qaid.shootComplex(0);
                } else if (_complex == 1) {
                    _qaid.shootComplex(0);
                } else {
                    _qaid.shootComplex(1);
                }
            } else if (_location == 2) {
                if (_complex == 0) {
                    _qaid.shootComplex(0);
                } else if (_complex == 1) {
                    _qaid.shootComplex(0);
                } else {
                    _qaid.shootComplex(1);
                }
            } else {
                if (_complex == 0) {
                    _qaid.shootComplex(0);
                } else if (_complex == 1) {
                    _qaid.shootComplex(1);
                } else {
                    _qaid.shootComplex(1);
                }
            }
            // The level rises by two per complexity step and by one per location step, and nothing
            // clamps it. Larger inputs therefore push dAng toward zero.
            _qaid.shootDAng(_complex * 2 + _location);
            return _qaid;
        }
    }

    /// <summary>
    /// A mutable settings record whose setters return this, so calls can be chained; the last
    /// setter called for a field decides its value.
    /// </summary>
    public class QuestAiDesc {
        public int cueId = 0;
        public float dAng = 0;
        public int complex;
        /// <summary>
        /// Each array has three slots that stay zero until a preset fills them.
        /// </summary>
        public int[] spinUse = new int[3];
        public int[] forceSuccessUse = new int[3];
        public int[] forceFoulUse = new int[3];

        public QuestAiDesc() {
        }

        public QuestAiDesc setCueId(int _cueId) {
            cueId = _cueId;
            return this;
        }

        public QuestAiDesc shootDAng(int _lvl) {
            // k is about 0.333, chosen so that exp(-k*9) equals 0.05. Level 0 gives dAng 2, level
            // 5 about 0.379 and level 9 about 0.1; negative levels give values above 2.
            float k = UnityEngine.Mathf.Log(0.05f) / -9;
            dAng = 2 * UnityEngine.Mathf.Exp(-k * _lvl);
            return this;
        }

        /// <summary>
        /// Any other level, negative ones included, falls through to 50.
        /// </summary>
        public QuestAiDesc shootComplex(int _lvl) {
            if (_lvl == 0) {
                complex = 30;
            } else if (_lvl == 1) {
                complex = 40;
            } else {
                complex = 50;
            }
            return this;
        }

        /// <summary>
        /// Every force preset writes all six slots of both arrays, so only the last preset called
        /// has any effect.
        /// </summary>
        public QuestAiDesc forceNormal() {
            forceSuccessUse[0] = 3;
            forceSuccessUse[1] = 2;
            forceSuccessUse[2] = 1;
            forceFoulUse[0] = 2;
            forceFoulUse[1] = 1;
            forceFoulUse[2] = 0;
            return this;
        }

        public QuestAiDesc forceMostAgressive() {
            forceSuccessUse[0] = 1;
            forceSuccessUse[1] = 0;
            forceSuccessUse[2] = 0;
            forceFoulUse[0] = 1;
            forceFoulUse[1] = 0;
            forceFoulUse[2] = 0;
            return this;
        }

        public QuestAiDesc forceAgressive() {
            forceSuccessUse[0] = 2;
            forceSuccessUse[1] = 1;
            forceSuccessUse[2] = 0;
            forceFoulUse[0] = 1;
            forceFoulUse[1] = 0;
            forceFoulUse[2] = 0;
            return this;
        }

        /// <summary>
        /// These two presets rise from slot 0 to slot 2, where the other force presets fall or stay
        /// flat.
        /// </summary>
        public QuestAiDesc forcePrecise() {
            forceSuccessUse[0] = 1;
            forceSuccessUse[1] = 2;
            forceSuccessUse[2] = 3;
            forceFoulUse[0] = 1;
            forceFoulUse[1] = 2;
            forceFoulUse[2] = 3;
            return this;
        }

        public QuestAiDesc forceMostPrecise() {
            forceSuccessUse[0] = 0;
            forceSuccessUse[1] = 0;
            forceSuccessUse[2] = 1;
            forceFoulUse[0] = 0;
            forceFoulUse[1] = 0;
            forceFoulUse[2] = 1;
            return this;
        }

        public QuestAiDesc spinNo() {
            spinUse[0] = 1;
            spinUse[1] = 0;
            spinUse[2] = 0;
            return this;
        }

        /// <summary>
        /// The spin presets write only spinUse and leave the force arrays untouched.
        /// </summary>
        public QuestAiDesc spinNormal() {
            spinUse[0] = 3;
            spinUse[1] = 1;
            spinUse[2] = 2;
            return this;
        }

        public QuestAiDesc spinOften() {
            spinUse[0] = 1;
            spinUse[1] = 1;
            spinUse[2] = 2;
            return this;
        }
    }
}
