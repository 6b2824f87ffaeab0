/*
 * Enumerates kinds of popo, such as steps, balloons and ladders, NONE zero.
 */
namespace cfg
{
namespace enu
{
public enum PopoType
{
  NONE = 0,
  STEP = 1,
  FLOATISLAND = 2,
  FLOATUP = 3,
  BALLOON = 4,
  LADDER = 5,
  ELASTICMAT = 6,
  BOOM = 7,
};

} // enu

} // namespace cfg
