/*
 * Kinds of Issue: lexical, syntactic or semantic, by the stage reporting it.
 */
namespace Dorretor;

public enum IssueType
{
    LEXICAL,
    SYNTACTIC,
    SEMANTIC,
}
