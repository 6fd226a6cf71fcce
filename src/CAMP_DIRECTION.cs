/// <summary>
/// The eight facings a Character's art is drawn for. Declared counter-clockwise from the default
/// facing (5, 2.5): index i faces 22.5 + 45 * i degrees, so TurnTo(int), defalutDirction and the
/// "idx,dir" commands step round the compass. Each pair Bullet_Dragon draws alike shares a quadrant:
/// seen from behind (up) or the front (down), unflipped (right) or flipped (left).
/// </summary>
public enum CAMP_DIRECTION {
    RIGHT_DOWN,
    RIGHT_UP,
    LEFT_RIGHT,
    LEFT_LEFT,
    RIGHT_LEFT,
    RIGHT_RIGHT,
    LEFT_DOWN,
    LEFT_UP,
}
