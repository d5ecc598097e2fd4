/*
 * Hands out line-cell definitions drawn without replacement from a weighted bag built from the
 * config, refilling it when empty. Init rents the bag list from a shared pool and Destroy returns
 * it, so spawning needs Init first and must stop after Destroy. Each spawn writes names onto the
 * cell, then has the factory create and start its entity.
 */
using Common;
using Models.Interface;
using System;
using System.Collections.Generic;

namespace Models
{
    public class PveLineCellSpawner
    {
        private PveLineCellSpawnerConfig _config;
        private List<TargetLineCell> _pool;

        public void Init(PveLineCellSpawnerConfig config)
        {
            _config = config;
            _pool = ListPool<TargetLineCell>.Instance.Rent();
        }

        public void Destroy()
        {
            ListPool<TargetLineCell>.Instance.Return(_pool);
        }

        public void SpawnCellEntity(ILineGrid lineGrid, ILineCell lineCell, ILineCellEntityFactory lineCellEntityFactory)
        {
            // The bag is refilled only once empty; each entry goes in Proportion times, so an
            // entry with Proportion 3 comes up three times per cycle against once for Proportion
            // 1.
            if (_pool.Count == 0)
            {
                foreach (var item in _config.Cells)
                {
                    for (int i = 0; i < item.Proportion; i++)
                    {
                        _pool.Add(new TargetLineCell() { CellDefineName = item.CellDefineName, CardDefineName = item.CardDefineName });
                    }
                }
                // Shuffles in place by swapping each slot, from the end backwards, with a random
                // slot at or before it.
                for (int i = _pool.Count; i > 0; i--)
                {
                    var targetIndex = SafeRandom.Instance.Next(0, i);
                    var item = _pool[targetIndex];
                    _pool[targetIndex] = _pool[i - 1];
                    _pool[i - 1] = item;
                }
            }

            // Removes a random item by moving the last item into its slot, avoiding a list shift.
            var index = SafeRandom.Instance.Next(0, _pool.Count);
            var target = _pool[index];
            _pool[index] = _pool[_pool.Count - 1];
            _pool.RemoveAt(_pool.Count - 1);

            // A "1" cell with no card gets a random card from LineCards.
            if (string.IsNullOrEmpty(target.CardDefineName) && target.CellDefineName == "1")
            {
                var randIndex = SafeRandom.Instance.Next(0, _config.LineCards.Length);
                lineCell.CardDefineName = _config.LineCards[randIndex];
            }
            else
            {
                lineCell.CardDefineName = target.CardDefineName;
            }
            lineCell.DefineName = target.CellDefineName;

            var cellEntity = lineCellEntityFactory.Create(lineCell, lineGrid);
            cellEntity.StartRun();
        }

        private class TargetLineCell
        {
            public string CellDefineName { get; set; }
            public string CardDefineName { get; set; }
        }
    }
}
