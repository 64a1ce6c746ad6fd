// Stand-in for a luminaire: an ICommunicationManager that holds memory banks as bytes. It refuses a
// write to a bank that is not unlocked, and loads and saves its memory as text lines of bank, start
// address and bytes, all hex, such as "5300 04 31323334".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CommLayer;
using NetworkLayout;

namespace Luminaire
{
    public class LuminaireStandIn : ICommunicationManager
    {
        private readonly SortedDictionary<(ushort Bank, int Address), byte> _memory = new SortedDictionary<(ushort Bank, int Address), byte>();
        private readonly HashSet<ushort> _unlockedBanks = new HashSet<ushort>();

        public static LuminaireStandIn Load(string path)
        {
            var luminaire = new LuminaireStandIn();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] fields = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 0)
                {
                    continue;
                }

                luminaire.Store(Convert.ToUInt16(fields[0], 16), Convert.ToInt32(fields[1], 16), Convert.FromHexString(fields[2]));
            }

            return luminaire;
        }

        /// <summary>
        /// Writes one line for each run of consecutive addresses in a bank.
        /// </summary>
        public void Save(string path)
        {
            var lines = new List<string>();
            var run = new StringBuilder();
            (ushort Bank, int Address) start = default, next = default;
            void EndRun() => lines.Add($"{start.Bank:X4} {start.Address:X2} {run}");

            foreach (KeyValuePair<(ushort Bank, int Address), byte> cell in _memory)
            {
                if (run.Length > 0 && cell.Key != next)
                {
                    EndRun();
                    run.Clear();
                }

                if (run.Length == 0)
                {
                    start = cell.Key;
                }

                run.Append(cell.Value.ToString("X2"));
                next = (cell.Key.Bank, cell.Key.Address + 1);
            }

            if (run.Length > 0)
            {
                EndRun();
            }

            File.WriteAllLines(path, lines);
        }

        public byte[] ReadMemoryBank(NetworkNode node, ushort bank, byte address, byte length)
        {
            return Enumerable.Range(address, length).Select(cell => _memory.GetValueOrDefault((bank, cell))).ToArray();
        }

        public void WriteMemoryBank(NetworkNode node, ushort bank, byte address, byte[] data)
        {
            if (!_unlockedBanks.Contains(bank))
            {
                throw new InvalidOperationException($"Memory bank {bank:X4} is locked.");
            }

            Store(bank, address, data);
        }

        public void UnlockMemoryBank(NetworkNode node, ushort bank)
        {
            _unlockedBanks.Add(bank);
        }

        public void LockMemoryBank(NetworkNode node, ushort bank)
        {
            _unlockedBanks.Remove(bank);
        }

        private void Store(ushort bank, int address, byte[] data)
        {
            for (int index = 0; index < data.Length; index++)
            {
                _memory[(bank, address + index)] = data[index];
            }
        }
    }
}
