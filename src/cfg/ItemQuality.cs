/*
 * Ranks item quality in tiers from WHITE up to RED, NONE zero.
 */
namespace cfg
{
namespace enu
{
public enum ItemQuality
{
  NONE = 0,
  WHITE = 1,
  GREEN = 2,
  BLUE = 3,
  PURPLE = 4,
  ORANGE = 5,
  RED = 6,
};

} // enu

} // namespace cfg
