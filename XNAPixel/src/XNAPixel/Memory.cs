using System;
using System.Collections.Generic;
using System.Text;
using Sce.PlayStation.Core.Environment;

namespace XNAPixel {
    /// <summary>
    /// Process-wide save state: byte 0 holds the highest level, bytes 1 to 4 hold the score count,
    /// and one byte per level starts at byte 5.
    /// </summary>
    public class Memory {
        public const int MAX_SCORE = 3;
        private const int STATE_ADDR_LEVEL = 0x00;
        private const int STATE_ADDR_STARS_NUM = 0x01;
        private const int STATE_ADDR_STARS = 0x05;
        //Singleton do memory
        private static Memory PSM_Memory;

        //Variaveis da memoria
        private int level = 0;
        private static byte[] persistentMemoryData = null;
        private Dictionary<int, int> score = new Dictionary<int, int>();

        //Construtor nao callable fora da class Memory que le a memoria persistente do playstation vita
        private Memory() {
                // Every instance loads the saved data at construction, so the singleton reflects
                // the save as it was at first use.
                read();
        }

        public static Memory GetSingleton() {
            if (PSM_Memory == null) {
                PSM_Memory = new Memory();
            }
            return PSM_Memory;
        }

        /**
         * Adiciona o score completado a memoria, substituindo o score ja salvo desse nivel caso exista
         */
        public void addScore(int level, int score) {
            // Out-of-range input is silently ignored and nothing is written.
            if (level >= 0 && score >= 0 && score <= MAX_SCORE) {
                // The highest level only ever grows here; only reset lowers it.
                if (level > this.level) this.level = level;
                if (this.score.ContainsKey(level)) this.score[level] = score;
                else this.score.Add(level, score);
                write();
            }
        }

        public int get_Levels_Saved() {
            return score.Count;
        }

        public int get_Max_Level_Available() {
            return level;
        }

        public int get_Score_Level(int level) {
            if (score.ContainsKey(level)) return score[level];
            else return -1;
        }

        public void reset() {
            level = 0;
            score = new Dictionary<int, int>();
            write();
        }

        private void read() {
            persistentMemoryData = PersistentMemory.Read();
            level = read_level();
            score = read_score();
        }

        /**
         * Lê um byte da memoria persistente e converte para indice do último nivel do jogador
         */
        private int read_level() {
            // A single byte, so stored level numbers range from 0 to 255.
            return persistentMemoryData[STATE_ADDR_LEVEL];
        }

        /**
         * Lê a informacao da memoria, lendo o tamanho de dados, depois os dados e converte os
         * dados arrumados num array de inteiros para um array de tipo Dictionary
         */
        private Dictionary<int, int> read_score() {
            return convert_Array_To_Dictionary(load_score());
        }

        private int[] load_score() {
            byte[] len = new byte[4];
            for (int i = 0; i < 4; ++i) {
                len[i] = persistentMemoryData[STATE_ADDR_STARS_NUM + i];
            }
            // The count is written as four bytes but read back as a 16-bit value, so only the low
            // two bytes matter.
            int count = BitConverter.ToInt16(len, 0);

            int[] scores = new int[count];
            for (int i = 0; i < count; ++i) {
                // Entries map by position, so the score of level i is stored at byte 5 + i.
                scores[i] = persistentMemoryData[STATE_ADDR_STARS + i];
            }

            return scores;
        }

        /// <summary>
        /// Both fields are updated in the buffer before the single write to persistent memory.
        /// </summary>
        private void write() {
            write_level();
            write_score();
            PersistentMemory.Write(persistentMemoryData);
        }

        private void write_level() {
            persistentMemoryData[STATE_ADDR_LEVEL] = (byte)level;
        }

        private void write_score() {
            upload_score(convert_Dictionary_To_Array(score));
        }

        /**
         * Compõe o tamanho (4 bytes) e junta com o conteudo do array e por fim grava na memoria persistente
         */
        private void upload_score(int[] int_score) {
            byte[] len = BitConverter.GetBytes(int_score.Length);

            for (int i = 0; i < len.Length; ++i) {
                persistentMemoryData[STATE_ADDR_STARS_NUM + i] = len[i];
            }

            for (int i = 0; i < int_score.Length; ++i) {
                // Missing levels are stored as -1, which becomes 255 when cast to a byte.
                persistentMemoryData[STATE_ADDR_STARS + i] = (byte)int_score[i];
            }
        }

        private Dictionary<int, int> convert_Array_To_Dictionary(int[] array) {
            Dictionary<int, int> ret = new Dictionary<int, int>();
            for (int i = 0; i < array.Length; ++i) {
                ret.Add(i, array[i]);
            }
            return ret;
        }

        /// <summary>
        /// Keys are taken to be 0 through Count-1; a key at or above Count is left out of the
        /// array.
        /// </summary>
        private int[] convert_Dictionary_To_Array(Dictionary<int, int> dict) {
            int[] ret = new int[dict.Count];
            for (int i = 0; i < ret.Length; i++) {
                if (dict.ContainsKey(i)) ret[i] = dict[i];
                else ret[i] = -1;
            }
            return ret;
        }
    }
}
