/*
 * isfloat parses with the current culture, unlike the invariant-culture parsing in SetNode.
 */
namespace ScenseBase
{
    //计算辅助
    public static class cal
    {
        //文本能否转为浮点数
        public static bool isfloat(string text)
        {
            float value;
            return float.TryParse(text, out value);
        }
    }
}
