using System;
using System.Text;

namespace Structure.LUMsearchManufFeatures.Features.MockupImpl
{
    /// <summary>
    /// Makes placeholder text of random words for the mock-up providers.
    /// </summary>
    public class RandomTextGenerator
    {
        private readonly Random _random;

        public RandomTextGenerator(Random random)
        {
            _random = random;
        }

        /// <summary>
        /// Between minWords and maxWords words of 2 to 10 random letters. After a word a comma
        /// follows with commaPercentage percent; a sentence ends with a full stop after at most
        /// maxSentenceWords words (0: the text is one unpunctuated phrase). Every sentence begins
        /// with a capital letter.
        /// </summary>
        public string GenerateText(int minWords, int maxWords, int commaPercentage, int maxSentenceWords)
        {
            StringBuilder text = new StringBuilder();
            int words = _random.Next(minWords, maxWords + 1), sentenceWords = 0;
            for (int i = 0; i < words; i++)
            {
                if (i > 0)
                    text.Append(' ');
                for (int letters = _random.Next(2, 11), j = 0; j < letters; j++)
                    text.Append((char)((j == 0 && sentenceWords == 0 ? 'A' : 'a') + _random.Next(26)));
                sentenceWords++;
                if (maxSentenceWords > 0 && (sentenceWords >= _random.Next(1, maxSentenceWords + 1) || i == words - 1))
                {
                    text.Append('.');
                    sentenceWords = 0;
                }
                else if (i < words - 1 && _random.Next(100) < commaPercentage)
                    text.Append(',');
            }
            return text.ToString();
        }
    }
}
