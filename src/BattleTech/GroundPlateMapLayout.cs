using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// Grid of ground plate slots, indexed [row][slot], which is [y][x].
    /// </summary>
    public class GroundPlateMapLayout : IJsonTemplated {
        //The grid of plate slots, where plateGrid[0] represents plates in the first row
        //of the map (Northmost row), starting with plate0 in the western corner. 
        public GroundPlateSlot[][] groundPlateSlotGrid = new GroundPlateSlot[GroundPlateMapLayout.DefaultWidth][];

        public const float HeightPerLevel = 16f;
        public const int DefaultWidth = 8; //Width means the number of slots in a single row
        public const int DefaultHeight = 8; //Height means the number of rows

        /// <summary>
        /// Returns null outside the grid instead of throwing. Bounds use Width from row 0, so all
        /// rows are assumed to be that long.
        /// </summary>
        public GroundPlateSlot GetGroundPlateSlot(int xIndex, int yIndex) {
            GroundPlateSlot groundPlateSlot = null;
            if (yIndex >= 0 && yIndex < Height && xIndex >= 0 && xIndex < Width)
            {
                groundPlateSlot = groundPlateSlotGrid[yIndex][xIndex];
            }

            return groundPlateSlot;
        }

        /// <summary>
        /// Fills an 8 by 8 grid, 64 slots in all, each a default GroundPlateSlot.
        /// </summary>
        public static GroundPlateMapLayout BuildDefaultTemplate() {
            GroundPlateMapLayout template = new GroundPlateMapLayout();

            template.groundPlateSlotGrid = new GroundPlateSlot[GroundPlateMapLayout.DefaultHeight][];
            for (int row_loopcount = 0; row_loopcount < GroundPlateMapLayout.DefaultHeight; row_loopcount++)
            {
                template.groundPlateSlotGrid[row_loopcount] = new GroundPlateSlot[GroundPlateMapLayout.DefaultWidth];

                for (int slot_loopcount = 0; slot_loopcount < GroundPlateMapLayout.DefaultWidth;
                     slot_loopcount++)
                    template.groundPlateSlotGrid[row_loopcount][slot_loopcount] = new GroundPlateSlot();
            }

            return template;
        }

        /// <summary>
        /// Height refers to the number of rows of the ground plate grid. Note that this corresponds to the amount of plate row references below it, not the z coordinates of the individual plates. ( The first ground plate is always at z=0 )
        /// </summary>
        /// <value>The number of rows in the grid</value>
        public int Height {
            get {
                if (groundPlateSlotGrid == null)
                {
                    return 0;
                }
                return groundPlateSlotGrid.Length;
            }
        }

        /// <summary>
        /// Width refers to the number of slots in a single row. Should be on square maps, Width = Height.
        /// </summary>
        /// <value>The number of slots in a single row</value>
        public int Width {
            get {
                if (groundPlateSlotGrid == null || groundPlateSlotGrid[0] == null)
                {
                    return 0;
                }
                return groundPlateSlotGrid[0].Length;
            }
        }

        #region IJsonTemplated
        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public string GenerateJSONTemplate()
        {
            // Uses a bare instance whose rows are not allocated, not BuildDefaultTemplate.
            return JSONSerializationUtility.ToJSON(new GroundPlateMapLayout());
        }
        #endregion
    }
}
