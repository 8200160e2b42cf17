namespace Ixlalix.Shared.Helpers;
public static class ExpressionHelper {
    /// <summary>
    /// Turns a 1-based line and a column into a character index; the column is not checked against
    /// the line length. For "ab\ncd", line 2 column 1 gives 2 + 1 + 1 = 4, the 'd'.
    /// </summary>
    public static int GetBufferPosition(string expression, int lineNo, int columnNo) {
        if (lineNo <= 0) {
            throw new ArgumentException($"Line number must be greater than zero, but was {lineNo}.");
        }

        if (lineNo == 1) {
            return columnNo;
        }

        int newLineCount = expression.Count(c => c == '\n');
        if (newLineCount < lineNo - 1) {
            throw new ArgumentException($"Line number {lineNo} exceeds the number of lines in the expression.");
        }

        // Line n starts right after the (n-1)th newline. The count check above ensures FindNth
        // finds it.
        var length = FindNth(expression, '\n', --lineNo) + 1 + columnNo;
        return length;
    }

    private static int FindNth(string input, char target, int n) {
        int count = 0;
        for (int i = 0; i < input.Length; i++) {
            if (input[i] == target) {
                count++;
                if (count == n) {
                    return i;
                }
            }
        }
        return -1; // Not found
    }
}
