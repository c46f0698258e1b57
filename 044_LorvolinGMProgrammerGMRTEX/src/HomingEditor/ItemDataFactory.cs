/*
 * Maps a parameter ID to the item class and editing limits used for it. Three IDs get selection
 * items, six get ItemDataRealInt with differing precision and range, and one gets a time item. Any
 * other ID yields null.
 */
namespace Lorvolin.GMProgrammer.GMRTEX.HomingEditor
{
    public static class ItemDataFactory
    {
        public static ItemData Create(HomingParameter data, long id)
        {
            switch (id)
            {
                case 2147483648L:
                case 2147483654L:
                case 2147483655L:
                    return new ItemDataSelect(data, id);
                case 2147483649L:
                case 2147483650L:
                case 2147483651L:
                case 2147483652L:
                case 2147483653L:
                    {
                        // Whole numbers only, from 0 up to fifteen nines.
                        var dataInt32 = new ItemDataRealInt(data, id);
                        dataInt32.DecimalPlace = 0;
                        dataInt32.EditMinValue = 0;
                        dataInt32.EditMaxValue = 999999999999999;
                        return dataInt32;
                    }

                case 2147483657L:
                    {
                        // Allows one decimal place. The upper bound is built from raw decimal
                        // parts with scale 1.
                        var dataInt32 = new ItemDataRealInt(data, id);
                        dataInt32.DecimalPlace = 1;
                        dataInt32.EditMinValue = 0;
                        dataInt32.EditMaxValue = new decimal(-1530494977, 232830, 0, false, 1);
                        return dataInt32;
                    }

                case 2147483656L:
                    return new ItemDataTime(data, id);

                default:
                    // Callers receive null for IDs not listed above, and HomingParameter.Create
                    // adds that null to its list unchanged.
                    return null;
            }
        }
    }
}
