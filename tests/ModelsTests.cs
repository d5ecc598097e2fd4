/*
 * Checks game models against the client's own rules, each test on its own data. It covers network
 * message ids, drop tables, and line-grid cell behaviour: links, skill pairs, freezing and
 * destruction. The grid tests build small boards from text rows through the private Board class.
 * Board.Build also makes cells link only by define name. TestHost.Boot runs before each test.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Models;
using Models.Interface;
using Network;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests in this collection run one after another, because they share the client singletons
    /// that TestHost boots.
    /// </summary>
    [Collection(ClientCollection.Name)]
    public class ModelsTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so Boot runs before every test here.
        /// </summary>
        public ModelsTests() => TestHost.Boot();

        [Fact]
        public void EveryModelsMessageHasItsOwnId()
        {
            // Reflection gathers every type in the models assembly marked with
            // NetMessageAttribute.
            var messages = typeof(Player).Assembly.GetTypes()
                .Where(t => t.IsDefined(typeof(NetMessageAttribute), true)).ToList();
            // The count guard fails the test if reflection found almost nothing, which would let
            // the loop below pass on no data.
            Assert.True(messages.Count > 300);
            foreach (var type in messages)
            {
                var id = Singleton<NetMessageManager>.Instance.GetIdByType(type);
                // Each type must map to an id and back to the same type, so no two message types
                // share an id.
                Assert.Equal(type, Singleton<NetMessageManager>.Instance.GetTypeById(id));
            }
        }

        [Fact]
        public void DropsAddCountedAmountsAndNamedItems()
        {
            // Both Make calls write into one list, so the test checks how a second drop merges
            // with the first.
            var results = new List<DropResult>();
            Singleton<DropManager>.Instance.Make("PVE1_1Drop", results);
            Singleton<DropManager>.Instance.Make("PVE1_1Drop", results);
            // Single requires the two coin results to be merged into one entry, whose amount must
            // fall within 20 to 40.
            var coin = results.Single(r => r.Type == DropType.Coin);
            Assert.InRange(coin.IntValue, 20, 40);
            var element = results.Single(r => r.Type == DropType.ChapterElement);
            // The named item is also kept as one entry, and its count adds up to 2 over the two
            // calls.
            Assert.Equal(("ChapterElement1_1", 2), (element.StrValue, element.StrValueCount));
        }

        /// <summary>
        /// A board from rows of 'a'/'b' (live cells of that define), 'W' (a block) and '.' (empty).
        /// </summary>
        private class Board : ILineGridData
        {
            /// <summary>
            /// Rows are indexed as _rows[row][col], so every row is expected to have the length of
            /// row 0.
            /// </summary>
            private readonly string[] _rows;
            public Board(params string[] rows) => _rows = rows;
            public int RowCount => _rows.Length;
            public int ColCount => _rows[0].Length;

            public ILineCellData GetCellData(int row, int col)
            {
                var cell = new LineCell();
                var c = _rows[row][col];
                cell.DefineName = c.ToString();
                // With HP 1, a single injury is enough to destroy any cell of these boards.
                cell.MaxHP = cell.HP = 1;
                // 'W' gives a block and '.' a destroyed (empty) cell; every other character, such
                // as 'a' or 'b', gives a destroyable cell.
                cell.State = c == 'W' ? LineCellState.IsBlock : c == '.' ? LineCellState.Destroyed : LineCellState.Destroyable;
                return cell;
            }

            public LineGrid Build()
            {
                var grid = LineGrid.Create();
                grid.Init(this, UseSeedAsUniqueIdGenerator.Default);
                // After Init, each cell is set to connect only to cells of the same define name,
                // so 'a' never links with 'b'.
                foreach (ILineCell cell in (IEnumerable<ILineCell>)grid)
                    cell.CellConnectMethod = LineCellConnectMethod.OnlyDefineName;
                return grid;
            }
        }

        private static bool Links(LineGrid grid, int row1, int col1, int row2, int col2)
        {
            // Each call gets a new, empty point list.
            return LinkChecker.Check(grid, new LinePoint(row1, col1), new LinePoint(row2, col2), new List<LinePoint>());
        }

        [Fact]
        public void CellsOfOneDefineLinkAroundBlocksWithAtMostTwoTurns()
        {
            var grid = new Board(
                "aba",
                "WW.",
                "a..",
                "WWW").Build();

            // The 'b' between the two top corners blocks the straight route along row 0, yet the
            // test expects them to link.
            Assert.True(Links(grid, 0, 0, 0, 2));
            // Neighbours of different defines never link.
            Assert.False(Links(grid, 0, 0, 0, 1));
            // From (0,2) down the empty right column to (2,2), then left along row 2 to (2,0), is
            // a route with one turn.
            Assert.True(Links(grid, 0, 2, 2, 0));

            var walled = new Board(
                "aba",
                "WWW",
                "a..").Build();
            // Here a full row of blocks separates the two 'a' cells, and the test expects no link.
            Assert.False(Links(walled, 0, 0, 2, 0));
        }

        [Fact]
        public void ASkillsCellPairsNeverHoldOneCellTwice()
        {
            var grid = new Board("aaa").Build();
            var pairs = new List<LineCellPair>();

            // Three cells can make only one pair without reusing a cell, so a second pair would
            // have to hold a cell twice.
            Assert.True(grid.RandomTargetDestroyableCellPair(grid.GetCell(0, 0), pairs, 2));
            var cells = pairs.SelectMany(p => new[] { p.StartCell.Id, p.EndCell.Id }).ToList();
            // Whatever pairs came back, no cell id may appear twice among their start and end
            // cells.
            Assert.Equal(cells.Count, cells.Distinct().Count());
        }

        [Fact]
        public void AFreezeCalledAgainLastsItsOwnDuration()
        {
            var cell = new Board("a").Build().GetCell(0, 0);
            // The second, longer Freeze must decide the thaw time, not the first.
            cell.Freeze(100);
            cell.Freeze(1000);
            var half = UnityEngine.Time.time + 0.5f;
            // Pump runs the client loop until half a second of game time has passed.
            Assert.True(TestHost.Pump(() => UnityEngine.Time.time > half));
            // The cell is still frozen at that point, and it thaws later within Pump's wait.
            Assert.NotEqual(0, (int)(cell.State & LineCellState.Frozen));
            Assert.True(TestHost.Pump(() => (cell.State & LineCellState.Frozen) == 0));
        }

        [Fact]
        public void ConnectingTwoCellsThatBreakEmptiesThemAndCountsTheLoss()
        {
            var grid = new Board("a.a").Build();
            var destroyed = new List<ILineCell>();
            // The grid reports each destroyed cell, and the list records them.
            grid.OnCellDestroyed += (g, cell) => destroyed.Add(cell);
            foreach (ILineCell cell in (IEnumerable<ILineCell>)grid)
                cell.OnConnect += (self, other, player) => self.Injure();

            // The two 'a' cells are joined across the empty middle cell. The first argument is
            // passed to the call as given.
            Assert.True(grid.ConnectLineCells(7, grid.GetCell(0, 0), grid.GetCell(0, 2)));
            Assert.Equal(2, destroyed.Count);
            // Both cells count as lost in the grid's destroyed-cell count.
            Assert.Equal(2, grid.DestroyedCellsCount);
            Assert.True(grid.GetCell(0, 2).IsEmpty);
        }
    }
}
