using System;
using System.Collections;
using System.Collections.Generic;

using Framework;

namespace Bill.Game
{
    /// <summary>
    /// Игра
    /// </summary>
    public class Game: IEnumerable, IEnumerable<GameLocation>
    {
        // Кол-во одновременных ачивок для получения
        private const int SIMUL_ACOUNT = 3;

        private static Game singleton;

        // Локации
        private List<GameLocation> childs = new List<GameLocation>();

        // Ачивки = биты в этой маске
        private GameLocation highLoc; // высшая локация, на которой игрок заработал ачивки
        private int   maskCurrAchies; // текущие заработанные ачивки
        // Имя константы PlayerPrefs для макс.локации с ачивками
        readonly string PREF_HIGH_LOC = "al"+Config.getValue<string>("PLAYER_PREFS_ACHIES", string.Empty);
        // Имя константы PlayerPrefs для маски заработанных ачивок (для рестарта)
        readonly string PREF_ACHI_MASK = "ac"+Config.getValue<string>("PLAYER_PREFS_ACHIES", string.Empty);
        // Имя константы PlayerPrefs для прогресса ачивки
        readonly string PREF_ACHI_PROGRESS = "ap"+Config.getValue<string>("PLAYER_PREFS_ACHIES", string.Empty);

        /// <summary>
        /// Конструктор игры.
        /// Вызывать только один раз при старте приложения.
        /// </summary>
        public Game(List<GameLocation> _childs)
        {
            // The first instance stays the singleton; later instances never replace it.
            singleton = singleton == null ? this : singleton;
            childs = _childs;

            // Инициализация иерархии локаций
            int nID = 0;
            // IDs follow list order, and getLocationByIndex and getID()+1 rely on that.
            foreach (GameLocation c in childs)
                c.init(this, nID++);

            // An index at or past the location count yields null, so no achievements are restored
            // or assigned.
            highLoc = getLocationByIndex(Store.get().getInt(PREF_HIGH_LOC, 0));

            if (highLoc != null)
            {
                maskCurrAchies = Store.get().getInt(PREF_ACHI_MASK, 0);
                if (maskCurrAchies == 0)
                    maskCurrAchies = 0xFF >> (8-Math.Min(highLoc.getAchiesCount(), SIMUL_ACOUNT));

                for (int i = 0; i < highLoc.getAchiesCount(); i++)
                {
                    // Only achievements whose bit is set are re-announced, along with their saved
                    // progress.
                    if ((maskCurrAchies & (1 << i)) > 0)
                    {
                        int progr = Store.get().getInt(PREF_ACHI_PROGRESS+i, 0);
                        FW.dispatchCmd(CmdAchiAssigned.init(i, progr));
                    }
                }
            }

            // Registered after the restore, so the assignments dispatched above do not come back
            // through this handler.
            FW.addCmdListener<CmdAchiSetProgr>(onCmdAchiSetProgr);

            // Игра инициализирована - все доступные режимы уже созданы
            FW.dispatchCmd(CmdNGameStateChanged.init());
        } // Game()


        #region IEnumerable Interface

        IEnumerator<GameLocation> IEnumerable<GameLocation>.GetEnumerator()
        {
            foreach (GameLocation child in childs)
                yield return child;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            yield return null;
        }

        #endregion IEnumerable Interface


        /// <summary>
        /// Игра (Singleton)
        /// </summary>
        public static Game get()
        {
            return singleton;
        } // singleton


        /// <summary>
        /// Кол-во локаций
        /// </summary>
        public int getLocationsCount()
        {
            return childs.Count;
        } // getLocationsCount()


        /// <summary>
        /// Активная (высшая) локация, на которой игрок заработал хотя бы одну ачивку
        /// </summary>
        public GameLocation getHighLocation()
        {
            return highLoc;
        }


        /// <summary>
        /// Локация по индексу (от 0..)
        /// </summary>
        /// <param name="_i0based">Индекс (0..getLocationsCount()-1)</param>
        public GameLocation getLocationByIndex(int _i0based)
        {
            // Past the last location this returns null instead of throwing.
            return _i0based < childs.Count ? childs[_i0based] : null;
        }


        /// <summary>
        /// Коллекция локаций для foreach
        /// </summary>
        public IEnumerable<GameLocation> getLocations()
        {
            return this;
        }


        /// <summary>
        /// Вызывается при завершении ачивки
        /// </summary>
        /// <param name="_completedAchiID">id завершенной ачивки</param>
        private void selectNextAchie(int _completedAchiID)
        {
            // One past the highest assigned ID, capped at achiesCount so the sentinel bit is never
            // passed.
            int nextAchieID = Math.Min(getHighAchieID()+1, highLoc.getAchiesCount());
            // XOR clears the completed bit, assuming it was set.
            maskCurrAchies ^= 1 << _completedAchiID;
            // Sets the next slot's bit. When nextAchieID equals achiesCount this is the sentinel
            // bit, not a real achievement. Example with 5 achievements: 0b00111 completing 0 gives
            // 0b01110.
            maskCurrAchies |= 1 << (nextAchieID & 0x1F);

            // Only real achievements are announced; the sentinel is not.
            if (nextAchieID < highLoc.getAchiesCount())
            {
                Store.get().setInt(PREF_ACHI_PROGRESS+nextAchieID, 0);
                FW.dispatchCmd(CmdAchiAssigned.init(nextAchieID, 0));
            }
        } // selectNextAchie


        /// <summary>
        /// ID выбранной ачивки с максимальным номером
        /// </summary>
        private int getHighAchieID()
        {
            // Index of the highest set bit: 0b01110 gives 3; both 0 and 1 give 0.
            int maskCurrAchies2 = maskCurrAchies;
            int highBitNo = 0;
            while ((maskCurrAchies2 = maskCurrAchies2 >> 1) > 0)
                ++highBitNo;
            return highBitNo;
        }


        /// <summary>
        /// Игрок = увеличился прогресс ачивки
        /// </summary>
        private void onCmdAchiSetProgr(CmdAchiSetProgr _cmd)
        {
            if (!_cmd.getIsCompleted())
            {
                // An unfinished achievement only stores its progress; the mask is left unchanged.
                Store.get().setInt(PREF_ACHI_PROGRESS + _cmd.getAchiID(), _cmd.getProgress());
                return;
            }

            selectNextAchie(_cmd.getAchiID());

            // Ачивки завершены на текущей локации - выбрать другую?
            if (maskCurrAchies == (1 << (highLoc.getAchiesCount()))) maskCurrAchies = 0;

            // Сохранить прогресс
            Store.get().setInt(PREF_ACHI_MASK, maskCurrAchies);

            // Ачивки на локации завершены
            if (maskCurrAchies == 0)
            {
                // The next index is saved before the null check, so after the last location the
                // stored index restores as null on the next start.
                Store.get().setInt(PREF_HIGH_LOC, highLoc.getID()+1);
                highLoc = getLocationByIndex(highLoc.getID()+1);
                if (highLoc == null)
                    return; // достигнут предел ачивок

                /* Игрок достиг очередной локации - выбираем все доступные ачивки */
                for (int i = 0; i < Math.Min(SIMUL_ACOUNT, highLoc.getAchiesCount()); i++)
                {
                    maskCurrAchies |= 1 << (i & 0x1F);
                    // Progress slots are reused by index across locations, so old values are
                    // zeroed for the new location.
                    Store.get().setInt(PREF_ACHI_PROGRESS+i, 0);

                    FW.dispatchCmd(CmdAchiAssigned.init(i, 0));
                }
            }
        } // onCmdAchiSetProgr
    } // class Game



    /// <summary>
    /// Подуровень - расстановка бота
    /// </summary>
    public class GameLocation: IEnumerable, IEnumerable<GameMode>
    {
        private int  id;
        private Game parent;

        private int achiesCount; // кол-во ачивок на локации
        private List<GameMode> childs = new List<GameMode>(); // режимы игры


        /// <summary>
        /// Конструктор.
        /// Вызывать только при создании игры.
        /// </summary>
        public GameLocation(List<GameMode> _childs, int _achiesCount)
        {
            childs = _childs;
            achiesCount = _achiesCount;
        } // GameLocation()


        #region IEnumerable Interface

        IEnumerator<GameMode> IEnumerable<GameMode>.GetEnumerator()
        {
            foreach (GameMode child in childs)
                yield return child;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            yield return null;
        }

        #endregion IEnumerable Interface


        /// <summary>
        /// Родительская игра
        /// </summary>
        public Game getParent()
        {
            return parent;
        }


        /// <summary>
        /// Установить родителя
        /// </summary>
        public void init(Game _parent, int _id)
        {
            parent = _parent;
            id = _id;
            foreach (GameMode c in childs)
            {
                // The parent must be set first, because getFullID reads the location ID to build
                // the storage key.
                c.init(this);

                // Load saved game progress
                c.deserialize(Store.get().getString(c.getFullID()));
            }
        } // init()


        /// <summary>
        /// ID
        /// </summary>
        public int getID()
        {
            return id;
        } // getID()


        /// <summary>
        /// Кол-во подуровней локации, за которую полагаются ачивки
        /// </summary>
        public int getAchiesCount()
        {
            return achiesCount;
        }


        /// <summary>
        /// Режимы игры
        /// </summary>
        public IEnumerable<GameMode> getModes()
        {
            return this;
        } // getModes()


        /// <summary>
        /// Кол-во режимов
        /// </summary>
        public int getModesCount()
        {
            return childs.Count;
        } // getModesCount()


        /// <summary>
        /// Режим по его id
        /// </summary>
        public GameMode getMode(int _modeID)
        {
            foreach (GameMode child in childs)
                if (child.getID() == _modeID)
                    return child;
            return null;
        } // getMode()
    } // class GameLocation



    /// <summary>
    /// Режим игры
    /// </summary>
    public class GameMode
    {
        public const int PROGRESS_MAX_ETERNITY = -1;

        // Константы ID режимов
        public const int ID_TOURNAMENT = 2;
        public const int ID_PVP        = 6;
        public const int ID_FRIENDS    = 7;
        public const int ID_CUP        = 8;
        public const int ID_1P1        = 9;

        private GameLocation parent;

        private int modeID;  // id режима игры (0..31)
        private int progress;
        private int progressMax;
        private int complexity;

        // Награда за сложности
        private int cashAwardEasy;
        private int cashAwardMedium;
        private int cashAwardHard;


        // Пример имени константы PlayerPrefs для прогресса режимов игры
        // "mp1.4", 1-я локация, 4-й режим игры
        readonly string PREF_MODE_PROGRESS = "mp" + Config.getValue<string>("PLAYER_PREFS_MODE_PROGRESS");


        /// <summary>
        /// Конструктор режима
        /// </summary>
        public GameMode(int    _id,
                        int    _progressMax,
                        int    _cashAwardEasy   = 0,
                        int    _cashAwardMedium = 0,
                        int    _cashAwardHard   = 0)
        {
            modeID = _id;
            progressMax = _progressMax;
            cashAwardEasy = _cashAwardEasy;
            cashAwardMedium = _cashAwardMedium;
            cashAwardHard = _cashAwardHard;
        } // GameMode()


        /// <summary>
        /// Установить родительскую локацию
        /// </summary>
        public void init(GameLocation _parent)
        {
            parent = _parent;
        } // init()


        /// <summary>
        /// Родительская локация
        /// </summary>
        public GameLocation getParent()
        {
            return parent;
        }


        /// <summary>
        /// ID режима
        /// </summary>
        public int getID()
        {
            return modeID;
        } // getID()


        /// <summary>
        /// Полный ID режима, включая ID локации
        /// </summary>
        public string getFullID()
        {
            return PREF_MODE_PROGRESS + parent.getID().ToString() + "." + modeID.ToString();
        } // getFullID()


        /// <summary>
        /// Полный прогресс - марка ачивки
        /// </summary>
        public int getProgress()
        {
            return progress;
        } // getProgress()


        /// <summary>
        /// Прогресс
        /// </summary>
        public void setProgress(int _progress)
        {
            progress = _progress;
        }


        /// <summary>
        /// Полный прогресс (сложность + число побед) - марка на ачивке
        /// </summary>
        public void incProgress()
        {
            // Modes with PROGRESS_MAX_ETERNITY never advance progress or difficulty.
            if (getProgressMax() != PROGRESS_MAX_ETERNITY)
            {
                // Reaching the threshold wraps progress to 0 and raises difficulty, capped at 2.
                // With progressMax 3, the third win moves from difficulty 0 to 1.
                if (++progress >= getProgressMax())
                {
                    progress = 0;
                    complexity = Math.Min(complexity+1, getComplexityMax());
                }
            }
        } // incProgress()


        /// <summary>
        /// Сложность
        /// </summary>
        public int getComplexity()
        {
            return complexity;
        } // getComplexity()


        /// <summary>
        /// Кол-во предоставляемой валюты
        /// </summary>
        public void getAwardCurrency(out int          _currencyAmount,
                                     out GameCurrency _currency)
        {
            _currency = GameCurrency.CASH;
            // Difficulty 0 pays the easy award, 1 pays medium, and anything higher pays hard.
            _currencyAmount = getComplexity() == 0   ? cashAwardEasy :
                              (getComplexity() == 1 ? cashAwardMedium : cashAwardHard);
        } // getAwardCurrency()


        /// <summary>
        /// Кол-во предоставляемых очков опыта
        /// </summary>
        public int getAwardXP(bool _bWin)
        {
            return _bWin ? 5 : 1;
        } // getAwardXP()


        /// <summary>
        /// Порог количества побед для получения ачивки
        /// </summary>
        public int getProgressMax()
        {
            return progressMax;
        }


        /// <summary>
        /// Максимальное кол-во индексов сложности
        /// </summary>
        int getComplexityMax()
        {
            return 2;
        } // getComplexityMax()


        /// <summary>
        /// Сериализовать статус игрока
        /// </summary>
        public String serialize()
        {
            // Format is "progress.difficulty", for example "4.1", which deserialize reads back.
            return getProgress().ToString() + "." + getComplexity().ToString();
        } // serialize()


        /// <summary>
        /// Восстановить статус игрока
        /// </summary>
        public GameMode deserialize(String _str)
        {
            if ((_str != null) && (_str.Length > 0))
            {
                int nSepPos = _str.IndexOf(".");
                // Without a separator the current values are kept; non-numeric parts make
                // Convert.ToInt32 throw.
                if (nSepPos != -1)
                {
                    progress = Convert.ToInt32(_str.Substring(0, nSepPos));
                    complexity = Convert.ToInt32(_str.Substring(nSepPos+1));
                }
            }
            else
                progress = complexity = 0; // Первый запуск этого режима
            return this;
        } // deserialize()
    } // class GameMode
} // namespace Game
